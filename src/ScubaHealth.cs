/*
 * Tracks the diver's health as the x scale of a health-bar object and reacts to shark contacts.
 * Each contact with an object tagged "sharks" does damage only while IsHealthDecrease is set. A
 * hit shrinks the bar, pauses the shark's path and turns it toward LookAtObject, plays the bite
 * clip, and shows a pain overlay and sound. It then clears the flag, and HealthDelay restores it
 * after one second. When a hit finds the bar at or below 0.1, GameOver hides the UI and the
 * player's children and starts three timed coroutines. OnCollisionExit resets the shark's rotation
 * and resumes its path.
 */
using UnityEngine;
using System.Collections;

public class ScubaHealth : MonoBehaviour {

	public GameObject PlayerHealthBar,painFadeObj;
	public Texture2D painTexture;
	private Color PainColor = new Color (1F, 0F, 0F, 2F);
	public GameObject LookAtObject,Game_Controller;
	bool IsHealthDecrease;
	public AudioClip AttackSound_;
	public GameObject PlayerDeath,MainCanvas,GeneralCanvas,Shark;

	// Use this for initialization
	void Start () {
		IsHealthDecrease = true;
	}
	/// <summary>
	/// Each hit takes 0.2 off the bar's x scale. From 1.0, five hits leave about 0.8, 0.6, 0.4, 0.2
	/// and then about 0. The next hit finds the scale not above 0.1 and calls GameOver instead of
	/// shrinking the bar.
	/// </summary>
	void DecreaseHealth()
	{

		if (PlayerHealthBar.transform.localScale.x > 0.1f) {		
			PlayerHealthBar.transform.localScale -= new Vector3 (0.2f, 0, 0);	
		} else {
			Debug.Log ("playerDie");
			GameOver ();
		}
	}

	void OnCollisionEnter(Collision cols)
	{
		if (cols.gameObject.tag.Equals("sharks") && IsHealthDecrease ) 
		{
			DecreaseHealth ();
			if (cols.gameObject.GetComponent<hoMove>()) 
			{
				cols.gameObject.GetComponent<hoMove>().Pause(); 
			}

			// LookAt tilts the shark toward the target, and OnCollisionExit zeroes its local
			// rotation afterwards.
			cols.gameObject.transform.LookAt (LookAtObject.transform);

			// GetClip returns null when the Animation has no clip by that name, so Play runs only
			// if the bite clip exists.
			if (cols.gameObject.GetComponent<Animation>().GetClip("PA_SharkBiteClip") != null) {
				cols.gameObject.GetComponent<Animation>().Play ("PA_SharkBiteClip");	
			}

			GameObject.Instantiate(painFadeObj).GetComponent<PainFade> ().FadeIn(PainColor,painTexture,0.75f);
			StartCoroutine (HealthDelay());

			if (GetComponent<AudioSource>() != null && AttackSound_ != null) 
			{
				GetComponent<AudioSource> ().PlayOneShot (AttackSound_);
			}

			// Cleared here and restored one second later by HealthDelay, so contacts within that
			// second do no damage.
			IsHealthDecrease = false;
		}
	}
	IEnumerator HealthDelay()
	{
		yield return new WaitForSeconds (1f);
		IsHealthDecrease = true;
	}

	void OnCollisionExit(Collision cols)
	{
		if (cols.gameObject.tag.Equals("sharks") ) 
		{
			cols.gameObject.transform.localEulerAngles = new Vector3 (0, 0, 0);
			if (cols.gameObject.GetComponent<hoMove>()) 
			{
				cols.gameObject.GetComponent<hoMove>().Resume(); 
			}
		}
	}
	IEnumerator Delay()
	{
		yield return new WaitForSeconds (1f);
	}
	IEnumerator DelayDeath()
	{
		yield return new WaitForSeconds (4f);
		iTween.CameraFadeAdd ();
		iTween.CameraFadeTo (1, 1);
	}
	IEnumerator LoadGameOver()
	{
		yield return new WaitForSeconds (4.4f);
		PlayerPrefs.SetString ("LevelEnd", "GameOver");
		PlayerPrefs.Save ();
		UnityEngine.SceneManagement.SceneManager.LoadScene ("LevelComplete");
		Debug.Log ("over");
	}
	IEnumerator StopShark()
	{
		yield return new WaitForSeconds (1.35f);
		Shark.GetComponent<hoMove> ().Pause ();
	}
	/// <summary>
	/// Hides every child of this object, then the parent's child at index 1, and fades the camera
	/// in. The coroutines run on their own clocks: the shark pauses at 1.35 s, the fade-out starts
	/// at 4 s, and the LevelComplete scene loads at 4.4 s with "GameOver" in "LevelEnd".
	/// </summary>
	public void GameOver()
	{
		MainCanvas.SetActive (false);
		GeneralCanvas.SetActive (false);
		PlayerDeath.SetActive (true);
		foreach(Transform child in transform )
		{
			child.gameObject.SetActive (false);
		}
		transform.parent.transform.GetChild(1).gameObject.SetActive(false);
		iTween.CameraFadeAdd ();
		iTween.CameraFadeFrom (1, 1);
		StartCoroutine (DelayDeath());
		StartCoroutine (StopShark());
		StartCoroutine (LoadGameOver());
	}
}
