/*
 * Runs a bite fight while this target shark touches the player's shark. On each physics step of
 * contact with a "sharkPlayer" object, it pauses the target's path, turns it toward the player and
 * plays the bite clip. The player's bar loses 0.03 at most once per second, gated by
 * DecreaseHealth and delay. The target's own bar loses 0.1 each time the shared static
 * GameController_Basic.DecreaseHealths is set, and this code then clears that flag. When the
 * target's bar drops under 0.1, it reports a kill to the SharkSimLevelManager above it, sinks, and
 * is destroyed 0.21 s later.
 */
using UnityEngine;
using System.Collections;

public class SharkFight : MonoBehaviour {

	public GameObject PlayerHealthBar,Game_Controller;
	public GameObject SelfHealthBar,SharkHelp;
	public AudioClip SharkAttackSound1,SharkAttackSound2,AngrySound;
	bool DecreaseHealth = true,IsplaySound = true;

	// Use this for initialization
	void Start () {
		// Clears the shared flag so the target takes no damage until it is set.
		GameController_Basic.DecreaseHealths = false;
 	}

	void OnCollisionStay(Collision cols)
	{
		if (cols.gameObject.tag.Equals("sharkPlayer") && gameObject.tag.Equals("targets")) 
		{ 
			// The help panel shows only once, because a stored PlayerPrefs value of 1 skips it in
			// later contacts and sessions.
			if (PlayerPrefs.GetInt ("SharkHelp") != 1) 
			{
				SharkHelp.SetActive (true);
				PlayerPrefs.SetInt ("SharkHelp", 1);
				PlayerPrefs.Save ();
			}
			if (gameObject.GetComponent<hoMove>() != null) 
			{ 
				gameObject.GetComponent<hoMove>().Pause(); 
			}
			gameObject.transform.LookAt (cols.gameObject.transform);
			gameObject.GetComponent<Animation>().CrossFade ("PA_SharkBiteClip");

			// Starting from a bar of 1.0, about thirty bites one second apart bring it down to
			// 0.1.
			if (DecreaseHealth) {
				if (PlayerHealthBar.transform.localScale.x > 0.1f) {
					PlayerHealthBar.transform.localScale -= new Vector3 (0.03f, 0, 0);		
					transform.root.GetComponent<AudioSource>().PlayOneShot (SharkAttackSound1);
					StartCoroutine (delay ());
					DecreaseHealth = false;
				}else if (PlayerHealthBar.transform.localScale.x < 0.1f) { 
					// This runs on every contact step while the bar is low, but IsplaySound lets
					// the angry sound play only once.
					Game_Controller.GetComponent<GameController_Basic>().SendMessage ("LevelFailed");
					Game_Controller.GetComponent<GameController_Basic>().SendMessage ("HideAllControls");
					if (IsplaySound) {
						transform.root.GetComponent<AudioSource>().PlayOneShot (AngrySound);
						IsplaySound = false;
					}
				}
			}

			if (GameController_Basic.DecreaseHealths) {
				if (SelfHealthBar.transform.localScale.x > 0.1f) {
					SelfHealthBar.transform.localScale -= new Vector3 (0.1f, 0, 0);
					transform.root.GetComponent<AudioSource>().PlayOneShot (SharkAttackSound2);
					GameController_Basic.DecreaseHealths = false;
				}else if (SelfHealthBar.transform.localScale.x < 0.1f) {
					// Removing the "targets" tag means the kill is reported once, and the outer
					// check on this object's tag then skips all later contact steps.
					if (gameObject.tag.Equals ("targets")) {
						GetComponentInParent<SharkSimLevelManager>().SendMessage ("Killed_Status"); 
						gameObject.tag = "Untagged";

						Game_Controller.GetComponent<GameController_Basic> ().SendMessage ("InstantiateBlood");
					}

					if (GetComponent<hoMove>()) { GetComponent<hoMove>().Pause(); }
					// The target sinks 0.11 units on each step until Destroy_ removes it.
					transform.Translate(Vector3.down *0.11f);
					if(!transform.root.GetComponent<AudioSource>().isPlaying)
					transform.root.GetComponent<AudioSource>().PlayOneShot (AngrySound);
					StartCoroutine (Destroy_());
				}
			}
		}
	}

	IEnumerator delay()
	{
		yield return new WaitForSeconds (1f);
		DecreaseHealth = true;
	}
	IEnumerator Destroy_()
	{
		yield return new WaitForSeconds (0.21f);
		Destroy (gameObject);
	}
	void OnCollisionExit(Collision cols)
	{
		if (cols.gameObject.tag.Equals("sharkPlayer") && gameObject.tag.Equals("targets")) 
		{
			Debug.Log ("colliding");
			if (gameObject.GetComponent<hoMove>() != null) 
			{ 
				gameObject.GetComponent<hoMove>().Resume(); 
			}
			gameObject.GetComponent<Animation>().CrossFade ("PA_SharkSwimClip");

			// Keeps only the yaw, dropping the pitch and roll that LookAt added during the bite.
			gameObject.transform.localEulerAngles = new Vector3 (0, transform.localEulerAngles.y, 0);
		}
	}

}
