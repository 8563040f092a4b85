/*
 * Plays a two-part intro. At 5 s the camera fades and Part2 replaces PArt1. At 10 s the loading
 * panel shows and the gameplay scene for the stored "Mode" loads. Skip does that load at once.
 */
using UnityEngine;
using System.Collections;

public class timeScale : MonoBehaviour {

	public GameObject PArt1,Part2,SkipBtn,Loading;

	// Use this for initialization
	void Start () {
		// Resets the time scale so the WaitForSeconds delays run even if time was paused before.
		Time.timeScale = 1;
		StartCoroutine (delay());
		StartCoroutine (delay2());
	}

	IEnumerator delay()
	{
		yield return new WaitForSeconds (5);
		iTween.CameraFadeAdd ();
		iTween.CameraFadeTo (1, 1);
		iTween.CameraFadeFrom (1, 1);
		PArt1.SetActive (false);
		Part2.SetActive (true);
	}
	IEnumerator delay2()
	{
		yield return new WaitForSeconds (10);
		SkipBtn.SetActive (false);
		Loading.SetActive (true);
		// "sharkHunting" falls through to "scuba", so both load GamePlay. Any other mode loads no
		// scene.
		switch (PlayerPrefs.GetString ("Mode")) {
		case "sharkHunting":
		case "scuba":	UnityEngine.SceneManagement.SceneManager.LoadScene ("GamePlay");
			break;
		case "shark":	UnityEngine.SceneManagement.SceneManager.LoadScene ("SharkGamePlay");
			break;
		}

	}
	public void Skip()
	{
		PArt1.SetActive (false);
		Part2.SetActive (false);
		Loading.SetActive (true);
		switch (PlayerPrefs.GetString ("Mode")) {
		case "sharkHunting":
		case "scuba":	UnityEngine.SceneManagement.SceneManager.LoadScene ("GamePlay");
			break;
		case "shark":	UnityEngine.SceneManagement.SceneManager.LoadScene ("SharkGamePlay");
			break;
		}
	}
}
