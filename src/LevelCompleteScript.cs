/*
 * Runs the results screen. It picks the game-over or completion layout from "LevelEnd" and
 * "timeUp". On completion it advances the unlock counter for the current "Mode", but only when the
 * finished level is the highest one unlocked. It shows the rating prompt until the player agrees
 * once. Its buttons play a click on the main camera's AudioSource and load the next scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelCompleteScript : MonoBehaviour {
	public AudioClip clickSound;
	public GameObject homeButton, RefreshButton, NextButton;
	public GameObject RateDialog;
	public GameObject RateDialogYesButton;
	public GameObject RateDialogNoButton;
	public GameObject overText, CompleteText;
	public GameObject dialogue;
	public GameObject TimesUptext;
	public GameObject Loading;

	// Use this for initialization
	void Start () {
		// Resets the time scale in case this scene was loaded while paused.
		Time.timeScale = 1;
		// Only the Yes button saves "rate" = 1. No just hides the prompt for this visit.
		if (PlayerPrefs.GetInt ("rate") == 1) {
			RateDialog.SetActive (false);
			dialogue.SetActive (true);
		} else {
			RateDialog.SetActive (true);
			dialogue.SetActive (false);
		}
		// Any value other than "GameOver" is treated as a completion.
		if (PlayerPrefs.GetString ("LevelEnd").Equals ("GameOver")) {
			overText.SetActive (true);
			CompleteText.SetActive (false);
			NextButton.SetActive (false);
			if (PlayerPrefs.GetInt ("timeUp") == 1) {
				TimesUptext.SetActive (true);
			}
		} else {
			overText.SetActive (false);
			TimesUptext.SetActive (false);
			CompleteText.SetActive (true);
			NextButton.SetActive (true);
			if (PlayerPrefs.GetString ("Mode").Equals ("sharkHunting")) {
				// Example: unlocked 4 and Level_fps 4 gives 5, while Level_fps 2 leaves 4. The
				// counter increments only while it is 9 or less, so it never goes past 10.
				if (PlayerPrefs.GetInt ("unlocking_no_pref_fps") == PlayerPrefs.GetInt ("Level_fps")) {
					if (PlayerPrefs.GetInt ("unlocking_no_pref_fps") <= 9) {
						PlayerPrefs.SetInt ("unlocking_no_pref_fps", PlayerPrefs.GetInt ("unlocking_no_pref_fps") + 1);
						PlayerPrefs.Save ();
					} else {
						PlayerPrefs.SetInt ("unlocking_no_pref_fps", 10);
					}
				}
			} else if (PlayerPrefs.GetString ("Mode").Equals ("scuba")) {
				// Same unlock rule, applied to the scuba keys.
				if (PlayerPrefs.GetInt ("unlocking_no_pref_scuba") == PlayerPrefs.GetInt ("Level_scuba")) {
					if (PlayerPrefs.GetInt ("unlocking_no_pref_scuba") <= 9) {
						PlayerPrefs.SetInt ("unlocking_no_pref_scuba", PlayerPrefs.GetInt ("unlocking_no_pref_scuba") + 1);
						PlayerPrefs.Save ();
					} else {
						PlayerPrefs.SetInt ("unlocking_no_pref_scuba", 10);
					}
				}
			} else if ((PlayerPrefs.GetString ("Mode").Equals ("shark"))) {
				// Same unlock rule, applied to the shark keys.
				if (PlayerPrefs.GetInt ("unlocking_no_pref_shark") == PlayerPrefs.GetInt ("Level_shark")) {
					if (PlayerPrefs.GetInt ("unlocking_no_pref_shark") <= 9) {
						PlayerPrefs.SetInt ("unlocking_no_pref_shark", PlayerPrefs.GetInt ("unlocking_no_pref_shark") + 1);
						PlayerPrefs.Save ();
					} else {
						PlayerPrefs.SetInt ("unlocking_no_pref_shark", 10);
					}
				}
			}
		}
		Debug.Log ("0000" + PlayerPrefs.GetString ("LevelEnd"));
	}
	//Btn On click Listeners

	public void homeButton_OnClickListener(){
		Camera.main.GetComponent<AudioSource> ().PlayOneShot (clickSound);
		Loading.SetActive (true);
		SceneManager.LoadScene ("Home");
	}

	public void RefreshButton_OnClickListener(){
		Camera.main.GetComponent<AudioSource> ().PlayOneShot (clickSound);
		Loading.SetActive (true);
		// "sharkHunting" and "scuba" share the GamePlay scene, and "shark" uses SharkGamePlay. Any
		// other Mode loads nothing.
		if (PlayerPrefs.GetString ("Mode").Equals ("sharkHunting") || PlayerPrefs.GetString ("Mode").Equals ("scuba")) {
			SceneManager.LoadScene ("GamePlay");
		} else if (PlayerPrefs.GetString ("Mode").Equals ("shark")) {
			SceneManager.LoadScene ("SharkGamePlay");
		}
	}

	public void NextButton_OnClickListener(){
		Camera.main.GetComponent<AudioSource> ().PlayOneShot (clickSound);
		// SceneManager.LoadScene finishes on the next frame, so the ad call after it still runs in
		// this scene.
		SceneManager.LoadScene ("GunSelection");
		AdNetwork.Chartboost_Interstitial_Show ();
	}

	public void RateDialogYesButton_YesButton_OnClickListener(){
		Camera.main.GetComponent<AudioSource> ().PlayOneShot (clickSound);
		// Saving the flag here keeps the prompt hidden on later visits.
		Application.OpenURL (AdNetwork.rateUsLink ());
		PlayerPrefs.SetInt ("rate", 1);
		PlayerPrefs.Save ();
		RateDialog.SetActive (false);
		dialogue.SetActive (true);
	}

	public void RateDialogNoButton_NoButton_OnClickListener(){
		Camera.main.GetComponent<AudioSource> ().PlayOneShot (clickSound);
		RateDialog.SetActive (false);
		dialogue.SetActive (true);
	}
	public void PopUpButton(){
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.oceangame");
	}
}
