/*
 * Builds a headless scene of named GameObjects with the components the game scripts expect, then
 * drives it from console commands. The setup runs one frame, and then each line of input is
 * handled in turn. "look" sets the camera's pitch and yaw. "fire" and "esc" press a button for one
 * frame. "wait" runs frames for a number of seconds. "show" prints the transform, active flag and
 * renderer state of every object with a given name. The loop ends on Application.quit or at the
 * end of input, then prints "quit".
 */
using System;
using UnityEngine;

public static class Program
{
	static GameObject Make(string name, Vector3 position, Transform parent, params Type[] components)
	{
		GameObject made = new GameObject(name, components);
		// The parent is set before localPosition, so position is taken relative to the parent, and
		// the stub's parent setter does not move the object.
		if (parent != null)
		{
			made.transform.parent = parent;
		}
		made.transform.localPosition = position;
		return made;
	}

	public static void Main()
	{
		foreach (string sound in new[] { "shot", "scream", "scream_2", "scream_3", "ha_3", "bell", "shot2" })
		{
			// AudioSource.Play prints the owning object's name, so each sound gets its own object
			// named after it.
			new GameObject(sound, typeof(AudioSource));
		}
		Vector3 zero = new Vector3(0, 0, 0);
		Transform player = Make("Player", zero, null).transform;
		Transform head = Make("VRCamera", zero, player).transform;
		Transform gun = Make("bluetest", zero, player, typeof(webtexr)).transform;
		Make("fireglow", zero, Make("coltroot", zero, gun).transform, typeof(Renderer)).renderer.enabled = false;
		Make("pricel", zero, gun);
		Make("starterimg", zero, Make("starter", new Vector3(0, 0, 5), null).transform, typeof(Collider));
		// Pairs of x and z offsets from each checkpoint: (-8.66,5), (-5,8.66), (5,8.66), (8.66,5),
		// (10,0), all 10 units from the checkpoint.
		float[] sides = { -8.66f, 5, -5, 8.66f, 5, 8.66f, 8.66f, 5, 10, 0 };
		for (int n = 1; n <= 8; n++)
		{
			float z = 20 * (n - 1);
			Make("point_" + n, new Vector3(0, 0, z), null);
			if (n < 8)
			{
				iTweenPath path = (iTweenPath)Make("path_" + n, zero, null, typeof(iTweenPath)).GetComponent(typeof(iTweenPath));
				path.pathName = "path_" + n;
				path.nodes = new[] { new Vector3(0, 0, z), new Vector3(0, 0, z + 20) };
			}
			// Checkpoint 1 starts at i=2 and skips (-8.66,5), which is where cowboyrun ends its
			// tween, so it has four standing cowboys while the others have five.
			for (int i = n == 1 ? 2 : 0; i < sides.Length; i += 2)
			{
				Make("cowboy", new Vector3(sides[i], 0, z + sides[i + 1]), null, typeof(Collider), typeof(Renderer), typeof(SkeletonAnimation), typeof(lookAt_cowboy));
			}
		}
		GameObject runner = Make("cowboyrun", new Vector3(-26, 0, 15), null, typeof(Collider), typeof(Renderer));
		Make("cowboy", zero, runner.transform, typeof(Renderer), typeof(SkeletonAnimation)).renderer.enabled = false;
		iTween.MoveTo(runner, iTween.Hash("x", -8.66f, "z", 5, "time", 5, "easetype", "linear"));
		Make("boss", new Vector3(0, 5, 145), null, typeof(Collider), typeof(Renderer), typeof(SkeletonAnimation)).renderer.enabled = false;
		Make("game", zero, null, typeof(ShootingSequence));
		Make("bullet", new Vector3(10, 1, 20), null, typeof(gunfire));
		Make("billboard", new Vector3(10, 0, 10), null, typeof(lookAt));
		Make("tumbleweed", new Vector3(-5, 0, 30), null, typeof(perekatipole));
		// This first frame runs every Start before any command is read.
		Application.RunFrame();
		for (string line; !Application.quit && (line = Console.ReadLine()) != null;)
		{
			string[] word = line.Split(' ');
			if (word[0] == "look")
			{
				head.localRotation = Quaternion.Euler(new Vector3(float.Parse(word[1]), float.Parse(word[2]), 0));
			}
			if (word[0] == "fire" || word[0] == "esc")
			{
				// RunFrame clears Input.pressed at its end, so the press lasts exactly one frame.
				Input.pressed = word[0] == "fire" ? "Fire1" : "Escape";
				Application.RunFrame();
			}
			// The frame count is seconds divided by 0.02 and rounded, so "wait 0.1" runs 5 frames.
			for (int i = 0; word[0] == "wait" && i < Math.Round(float.Parse(word[1]) / Time.deltaTime); i++)
			{
				Application.RunFrame();
			}
			foreach (GameObject shown in GameObject.all)
			{
				// Every object with the name is printed, so duplicates such as the cowboys each
				// give a line.
				if (word[0] == "show" && shown.name == word[1])
				{
					Renderer renderer = shown.renderer;
					Console.WriteLine(shown.name + " position " + shown.transform.position + " angles " + shown.transform.eulerAngles + " active " + shown.activeSelf + " renderer " + (renderer == null ? "none" : renderer.enabled.ToString()));
				}
			}
		}
		Console.WriteLine("quit");
	}
}
