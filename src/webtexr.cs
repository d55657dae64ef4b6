/*
 * Keeps the screen from sleeping. Each frame it eases the "bluetest" object's rotation toward the
 * VRCamera by a factor of deltaTime×5, for example about 0.083 at 60 frames per second.
 */
using System;
using UnityEngine;

[System.Serializable]
public class webtexr : MonoBehaviour
{
	private int finded;
	private int fire;
	private GameObject gun;
	private GameObject vrCamera;
	public webtexr() : base()
	{
	}
	public virtual void  Start()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		gun = GameObject.Find("bluetest");
		vrCamera = GameObject.Find("VRCamera");
	}
	public virtual void  Update()
	{
		gun.transform.rotation = Quaternion.Lerp(gun.transform.rotation, vrCamera.transform.rotation, Time.deltaTime* 5);
	}
}
