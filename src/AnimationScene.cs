/*
 * Resets the global time scale to normal speed when the scene starts.
 */
using UnityEngine;

public class AnimationScene : MonoBehaviour 
{
	
	void Start () 
	{
		Time.timeScale = 1;
	}
	
	
	void Update () 
	{
	
	}
}
