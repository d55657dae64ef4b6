/*
 * Loops the object forever: Left slides it 20 local units along negative x in 4 s while spinning
 * it toward 2000 degrees on z. When the move finishes, iTween calls Right, which jumps it back 20
 * units and calls Left again.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class perekatipole : MonoBehaviour
{
	public perekatipole() : base()
	{
	}
	public virtual void  Start()
	{
		Left();
	}
	public virtual void  Left()
	{
		Hashtable moveArgs = new Hashtable();
		// The target is computed from the current position, so the reset in Right keeps every pass
		// over the same 20-unit stretch.
		moveArgs.Add("x", gameObject.transform.localPosition.x - 20f);
		moveArgs.Add("time", 4);
		moveArgs.Add("delay", 0);
		moveArgs.Add("islocal", true);
		moveArgs.Add("easetype", "linear");
		moveArgs.Add("onComplete", "Right");
		iTween.MoveTo(gameObject, moveArgs);
		Hashtable rotateArgs = new Hashtable();
		rotateArgs.Add("z", 2000);
		rotateArgs.Add("time", 4);
		rotateArgs.Add("delay", 0);
		rotateArgs.Add("islocal", true);
		rotateArgs.Add("easetype", "linear");
		iTween.RotateTo(gameObject, rotateArgs);
	}
	public virtual void  Right()
	{
		Vector3 position = gameObject.transform.localPosition;
		position.x += 20f;
		gameObject.transform.localPosition = position;
		Left();
	}
}
