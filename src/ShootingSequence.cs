/*
 * Runs a rail-shooter scene. Update fires on Fire1 once the reload counter, counted down in
 * FixedUpdate, reaches zero, plays the shot effects and casts a ray from the sight object
 * "pricel". Hitting the starter reveals the first marker; hitting a cowboy, running cowboy or boss
 * disables its collider and starts ShowCorpse. ShowCorpse counts kills, and every fifth kill calls
 * NextPoint, which moves the Player along the next numbered path or, after the last, reveals the
 * boss. Every scene object is looked up by name, so those names must exist in the scene.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ShootingSequence : MonoBehaviour
{
	public float updateInterval;
	private float accum;
	private int frames;
	private float timeleft;
	/// <summary>
	/// Number of the next path_N to follow; starts at 1 and is raised once per NextPoint call.
	/// </summary>
	private int checkpoint;
	/// <summary>
	/// Kills since the last advance; reset to 0 when it reaches 5.
	/// </summary>
	private int cowboys;
	/// <summary>
	/// Fixed steps left before another shot is accepted; 0 means ready.
	/// </summary>
	private int reloadtimer;
	private GameObject point_1;
	private GameObject point_2;
	private GameObject point_3;
	private GameObject point_4;
	private GameObject point_5;
	private GameObject point_6;
	private GameObject point_7;
	private GameObject point_8;
	private AudioSource snd_shot;
	private AudioSource snd_scream;
	private AudioSource snd_scream2;
	private AudioSource snd_scream3;
	private AudioSource snd_ha;
	private AudioSource snd_bell;
	public ShootingSequence() : base()
	{
		updateInterval = 0.5f;
		checkpoint = 1;
	}
	/// <summary>
	/// Returns parent if its name matches, otherwise the first match in the order
	/// GetComponentsInChildren gives, or null if nothing matches.
	/// </summary>
	public static Transform FindTransform(Transform parent, string name)
	{
		if (parent.name == name)
		{
			return parent;
		}
		foreach (Transform c in parent.GetComponentsInChildren(typeof(Transform)))
		{
			if (c.name == name)
			{
				return c;
			}
		}
		return null;
	}
	public virtual void  Start()
	{
		timeleft = updateInterval;
		snd_shot = (AudioSource)GameObject.Find("shot").GetComponent(typeof(AudioSource));
		snd_scream = (AudioSource)GameObject.Find("scream").GetComponent(typeof(AudioSource));
		snd_scream2 = (AudioSource)GameObject.Find("scream_2").GetComponent(typeof(AudioSource));
		snd_scream3 = (AudioSource)GameObject.Find("scream_3").GetComponent(typeof(AudioSource));
		snd_ha = (AudioSource)GameObject.Find("ha_3").GetComponent(typeof(AudioSource));
		snd_bell = (AudioSource)GameObject.Find("bell").GetComponent(typeof(AudioSource));
		point_1 = GameObject.Find("point_1");
		point_2 = GameObject.Find("point_2");
		point_3 = GameObject.Find("point_3");
		point_4 = GameObject.Find("point_4");
		point_5 = GameObject.Find("point_5");
		point_6 = GameObject.Find("point_6");
		point_7 = GameObject.Find("point_7");
		point_8 = GameObject.Find("point_8");
		// Every marker starts hidden; the starter shot and NextPoint reveal them one by one.
		point_1.SetActive(false);
		point_2.SetActive(false);
		point_3.SetActive(false);
		point_4.SetActive(false);
		point_5.SetActive(false);
		point_6.SetActive(false);
		point_7.SetActive(false);
		point_8.SetActive(false);
	}
	public virtual void  FixedUpdate()
	{
		if (reloadtimer > 0)
		{
			reloadtimer--;
		}
	}
	public virtual void HideGlow()
	{
		GameObject.Find("fireglow").renderer.enabled = false;
	}
	public virtual void  Update()
	{
		if (Input.GetKey(KeyCode.Escape))
		{
			Application.Quit();
		}

		// A shot sets the counter to 30, so at least 30 FixedUpdate steps pass before the next
		// shot.
		if ((Input.GetButtonDown("Fire1")) && (reloadtimer == 0))
		{
			reloadtimer = 30;
			snd_shot.Play();
			GameObject.Find("fireglow").renderer.enabled = true;
			// The muzzle glow stays visible for 0.1 s, then HideGlow turns it off.
			Invoke("HideGlow", 0.1f);

			// Recoil: tilts the gun root to -10 degrees in 0.1 s.
			GameObject coltKick = GameObject.Find("coltroot");
			Hashtable kickArgs = new Hashtable();
			kickArgs.Add("x", -10);
			kickArgs.Add("time", 0.1f);
			kickArgs.Add("delay", 0);
			kickArgs.Add("islocal", true);
			kickArgs.Add("easetype", "easeOutSine");
			iTween.RotateTo(coltKick, kickArgs);
			
			// The return starts after a 0.1 s delay, matching the kick's length, and eases back to
			// 0 over 0.5 s.
			GameObject coltReturn = GameObject.Find("coltroot");
			Hashtable returnArgs = new Hashtable();
			returnArgs.Add("x", 0);
			returnArgs.Add("time", 0.5f);
			returnArgs.Add("delay", 0.1f);
			returnArgs.Add("islocal", true);
			returnArgs.Add("easetype", "easeOutSine");
			iTween.RotateTo(coltReturn, returnArgs);

			Vector3 direction = GameObject.Find("pricel").transform.TransformDirection(Vector3.forward);
			RaycastHit raycastHit;
			// The ray runs forward from the sight and reaches at most 100 units.
			if (Physics.Raycast(GameObject.Find("pricel").transform.position, direction, out raycastHit, 100))
			{
				if (raycastHit.collider.gameObject.name == "starterimg")
				{
					// Shows the first marker; the starter then flips down and drops one unit after
					// a half-second delay.
					point_1.SetActive(true);
					GameObject starterRotate = GameObject.Find("starter");
					Hashtable rotateArgs = new Hashtable();
					rotateArgs.Add("x", -90);
					rotateArgs.Add("time", 0.5f);
					rotateArgs.Add("islocal", true);
					rotateArgs.Add("easetype", "easeOutBounce");
					iTween.RotateTo(starterRotate, rotateArgs);
					GameObject starterMove = GameObject.Find("starter");
					Hashtable moveArgs = new Hashtable();
					moveArgs.Add("y", -1);
					moveArgs.Add("time", 0.5f);
					moveArgs.Add("delay", 0.5f);
					moveArgs.Add("islocal", true);
					moveArgs.Add("easetype", "easeOutBounce");
					iTween.MoveTo(starterMove, moveArgs);
				}

				if ((raycastHit.collider.gameObject.name == "cowboy") || (raycastHit.collider.gameObject.name == "cowboyrun") || (raycastHit.collider.gameObject.name == "boss"))
				{
					// Disabling the collider stops the same body from being hit and counted again.
					raycastHit.collider.enabled = false;

					GameObject bloodPrefab = (GameObject)Resources.Load("Prefabs/Blood_Around", typeof(GameObject)); 
					Instantiate(bloodPrefab, raycastHit.collider.transform.position, Quaternion.identity);
					StartCoroutine(ShowCorpse(raycastHit.collider.gameObject));

					SkeletonAnimation animation = null;
					if (raycastHit.collider.gameObject.name == "cowboy")
					{
						animation = (SkeletonAnimation)raycastHit.collider.gameObject.GetComponent(typeof(SkeletonAnimation));
					}
					if (raycastHit.collider.gameObject.name == "cowboyrun")
					{
						// A running cowboy keeps its animation on a child named "cowboy"; its
						// motion is stopped, and that child's renderer replaces the parent's.
						animation = (SkeletonAnimation)FindTransform(raycastHit.collider.gameObject.transform, "cowboy").GetComponent(typeof(SkeletonAnimation));
						iTween.Stop(raycastHit.collider.gameObject);
						raycastHit.collider.gameObject.renderer.enabled = false;
						FindTransform(raycastHit.collider.gameObject.transform, "cowboy").renderer.enabled = true;
					}
					if (raycastHit.collider.gameObject.name == "boss")
					{
						animation = (SkeletonAnimation)raycastHit.collider.gameObject.GetComponent(typeof(SkeletonAnimation));
					}
					// animation is set because one of the three name branches above must have
					// matched.
					animation.state.SetAnimation(0, "dead", false);
				}
			}
		}
	}

    /// <summary>
    /// After 0.1 s, plays a scream at the body; after 0.4 s more, sinks low bodies, then counts the
    /// kill.
    /// </summary>
    public virtual IEnumerator ShowCorpse(GameObject obj)
    {
    	yield return new WaitForSeconds(0.1f);

		float t = Random.value;
		// Random.value picks a scream, e.g. 0.45 fails the 0.3 test but passes 0.6, so scream_2
		// plays; above 0.6 selects scream_3.
		if (t <= 0.3f)
		{
			// The shared audio source is moved to the body so the sound comes from there.
			snd_scream.gameObject.transform.position = obj.transform.position;
			snd_scream.Play();
		}
		else
		{
			if (t <= 0.6f)
			{
				snd_scream2.gameObject.transform.position = obj.transform.position;
				snd_scream2.Play();
			}
			else
			{
				snd_scream3.gameObject.transform.position = obj.transform.position;
				snd_scream3.Play();
			}
		}

		yield return new WaitForSeconds(0.4f);
		// Only bodies below a height of 2 sink; they move to y -5 over 3 s after a 3 s delay.
		if (obj.transform.position.y < 2)
		{
			Hashtable sinkArgs = new Hashtable();
			sinkArgs.Add("y", -5);
			sinkArgs.Add("time", 3);
			sinkArgs.Add("delay", 3);
			sinkArgs.Add("easetype", "easeInSine");
			iTween.MoveTo(obj, sinkArgs);
		}
		cowboys++;
		// Every fifth kill advances the player and restarts the count.
		if (cowboys == 5)
		{
			NextPoint();
			cowboys = 0;
		}
    }

	/// <summary>
	/// Checkpoints 1 to 7 send the Player along path_1 to path_7 over 10 s each; at 8 or above, the
	/// boss is shown and the bell rings instead.
	/// </summary>
	public virtual void  NextPoint()
	{
		if (checkpoint < 8)
		{
			iTween.MoveTo(GameObject.Find("Player"), iTween.Hash(
				"path",
				iTweenPath.GetPath("path_" + checkpoint),
				"time",
				10,
				"easeType",
				iTween.EaseType.easeInOutSine
			));
		}
		else
		{
			GameObject.Find("boss").renderer.enabled = true;
			snd_bell.Play();
		}
		checkpoint++;

		// After the increment, marker N appears and marker N-2 is hidden, so at most two stay
		// visible; for example, checkpoint 3 hides point_1 and shows point_3.
		if (checkpoint == 2) point_2.SetActive(true);
		if (checkpoint == 3) { point_1.SetActive(false); point_3.SetActive(true); }
		if (checkpoint == 4) { point_2.SetActive(false); point_4.SetActive(true); }
		if (checkpoint == 5) { point_3.SetActive(false); point_5.SetActive(true); }
		if (checkpoint == 6) { point_4.SetActive(false); point_6.SetActive(true); }
		if (checkpoint == 7) { point_5.SetActive(false); point_7.SetActive(true); }
		if (checkpoint == 8) { point_6.SetActive(false); point_8.SetActive(true); }
	}
}
