/*
 * Works like lookAt: each frame the object faces the Player with only yaw kept, then turns a
 * further 180 degrees so its back, the negative z axis, points at the Player.
 */
using UnityEngine;

[System.Serializable]
public class lookAt_cowboy : MonoBehaviour
{
	private Transform target;
	public lookAt_cowboy() : base()
	{
	}
	public virtual void  Start()
	{
		target = GameObject.Find("Player").transform;
	}

	public virtual void Update()
	{
		transform.LookAt(target);
		Vector3 anglesX = transform.eulerAngles;
		anglesX.x = 0;
		transform.eulerAngles = anglesX;
		Vector3 anglesZ = transform.eulerAngles;
		anglesZ.z = 0;
		transform.eulerAngles = anglesZ;
		Vector3 anglesY = transform.eulerAngles;
		anglesY.y += 180f;
		transform.eulerAngles = anglesY;
	}
}
