using System;
using UnityEngine;

[System.Serializable]
public class webtexr : MonoBehaviour
{
	private int finded;
	private int fire;
	private GameObject pricelgo;
	private GameObject pricelgo_s;
	public webtexr() : base()
	{
	}
	public virtual void  Start()
	{
		Screen.sleepTimeout = -1;
		pricelgo = GameObject.Find("bluetest");
		pricelgo_s = GameObject.Find("VRCamera");
	}
	public virtual void  Update()
	{
		pricelgo.transform.rotation = Quaternion.Lerp(pricelgo.transform.rotation, pricelgo_s.transform.rotation, Time.deltaTime* 5);
	}
}
