/*
 * Holds the static flag Sand_ true while this object touches an object named "Sand", and clears it
 * when that contact ends.
 */
using UnityEngine;

public class SharkCollider : MonoBehaviour {

	public static bool Sand_ = false;

	// Use this for initialization
	void Start () {
	
	}
	void OnCollisionStay(Collision cols)
	{
		if (cols.gameObject.name.Equals ("Sand")) 
		{
			Debug.Log ("terrain");
			Sand_ = true;
		}
	}
	void OnCollisionExit(Collision cols)
	{
		if (cols.gameObject.name.Equals ("Sand")) 
		{
			Debug.Log ("stop");
			Sand_ = false;
		}
	}
}
