/*
 * Replays the attached AudioSource each time it stops, with a one-second cooldown flag between
 * restarts; it also resets the time scale.
 */
using UnityEngine;
using System.Collections;
	
public class FirstAnimation : MonoBehaviour
{
	private bool playSound = true;
	void Start()
	{
		Time.timeScale = 1;
	}
	void Update()
	{
		if(!GetComponent<AudioSource>().isPlaying && playSound)
		{
			GetComponent<AudioSource>().Play();
			StartCoroutine(delay());
			playSound = false;
		}
	}
	IEnumerator delay()
	{
		yield return new WaitForSeconds(1.0f);
		playSound = true;
	}
}
