/*
 * Short-lived shot object. On Start it faces the Player, plays the shared "shot2" sound at its own
 * position and flies to just below the Player in 0.3 s, then Stop destroys it. While flying,
 * ScaleTo shrinks it to zero over 0.1 s, and FixedUpdate also reduces its x and y scale by 0.3 per
 * step while x is above 0.2.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class gunfire : MonoBehaviour
{
	private Transform target;
	private AudioSource snd_fire;
	public gunfire() : base()
	{
	}
	public virtual void  Start()
	{
		target = GameObject.Find("Player").transform;
		snd_fire = (AudioSource)GameObject.Find("shot2").GetComponent(typeof(AudioSource));
		transform.LookAt(target);
		snd_fire.gameObject.transform.position = transform.position;
		snd_fire.Play();
		Hashtable moveArgs = new Hashtable();
		// The target is 0.2 below the Player's position, taken once at Start.
		moveArgs.Add("x", target.transform.position.x);
		moveArgs.Add("z", target.transform.position.z);
		moveArgs.Add("y", target.transform.position.y - 0.2f);
		moveArgs.Add("time", 0.3f);
		moveArgs.Add("islocal", true);
		moveArgs.Add("easetype", "linear");
		// When the move ends, iTween calls Stop by name, which destroys this object.
		moveArgs.Add("onComplete", "Stop");
		iTween.MoveTo(gameObject, moveArgs);
		Hashtable scaleArgs = new Hashtable();
		scaleArgs.Add("x", 0);
		scaleArgs.Add("z", 0);
		scaleArgs.Add("y", 0);
		scaleArgs.Add("time", 0.1f);
		scaleArgs.Add("islocal", true);
		scaleArgs.Add("easetype", "linear");
		iTween.ScaleTo(gameObject, scaleArgs);
	}
	public virtual void  FixedUpdate()
	{
		if (transform.localScale.x > 0.2f)
		{
			Vector3 scaleX = transform.localScale;
			scaleX.x -= 0.3f;
			transform.localScale = scaleX;
			Vector3 scaleY = transform.localScale;
			scaleY.y -= 0.3f;
			transform.localScale = scaleY;
		}
	}
	public virtual void  Stop()
	{
		Object.Destroy(gameObject);
	}
}
