/*
 * Sets up the diver or shooter gameplay scene from the saved "Mode" preference, runs the pause and
 * scene-exit buttons, and ends a level. Awake enables the player rig for the mode and shows either
 * the one-time tutorial or the objective dialogue. The OK button on that dialogue then reveals the
 * gameplay canvases. Pausing sets Time.timeScale to 0 and disables the Timer component. Every exit
 * path restores the time scale before loading a scene. Level end hides the HUD and, after 2
 * seconds, writes "LevelEnd" and loads LevelComplete, where LevelCompleteScript reads that value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour {

	int currentindexcamra;
	public GameObject MainCanves;
	public GameObject PauseDialogue, ObjectiveDialouge, FailDialouge;
	public GameObject Timeee;
	public GameObject Timebar;
	private GameObject Current_Bus;
	public GameObject GeneralCanvas;
	public GameObject Scuba_Player;
	public GameObject[] Scuba_Player_Objects;
	public GameObject FPS_Player;
	public GameObject[] FPS_Player_Objects;
	public GameObject map_;
	public GameObject Toturial_shark,Toturial_scuba;

	public AudioClip ClickSound;

	/// <summary>
	/// Runs before any Start, so the rig and dialogues are chosen before the first frame is drawn.
	/// </summary>
	void Awake(){
		Objective_or_Tutorial ();
	}

	// Use this for initialization
	void Start () {
		// Clears the time-up flag each time the scene starts. LevelCompleteScript shows its
		// times-up text only when this flag is 1 after a game over.
		PlayerPrefs.SetInt ("timeUp", 0);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Activates neither rig and changes no dialogue when "Mode" matches neither case.
	/// </summary>
	public void Objective_or_Tutorial(){
		switch (PlayerPrefs.GetString ("Mode")) {
		case "sharkHunting":
			FPS_Player.SetActive (true);
			for (int i = 0; i < FPS_Player_Objects.Length; i++) {
				FPS_Player_Objects [i].gameObject.SetActive (true);
			}
			// A flag of 1 means this mode's tutorial was already shown, so the objective dialogue
			// opens and the HUD stays hidden until OK is pressed.
			if (PlayerPrefs.GetInt ("tutorial_shark") == 1) {
				//Objectives shark
				Toturial_shark.SetActive (false);
				ObjectiveDialouge.SetActive (true);
				MainCanves.SetActive (false);
			} else {
				Toturial_shark.SetActive (true);
				ObjectiveDialouge.SetActive (false);
				// The flag is saved as soon as the tutorial appears, so leaving mid-tutorial still
				// skips it on the next load.
				PlayerPrefs.SetInt ("tutorial_shark", 1);
				PlayerPrefs.Save ();
			}
			break;

		case "scuba":
			Scuba_Player.SetActive (true);
			for (int i = 0; i < Scuba_Player_Objects.Length; i++) {
				Scuba_Player_Objects [i].gameObject.SetActive (true);
			}
			if (PlayerPrefs.GetInt ("tutorial_scuba") == 1) {
				Toturial_scuba.SetActive (false);
				ObjectiveDialouge.SetActive (true);
				MainCanves.SetActive (false);
			} else {
				Toturial_scuba.SetActive (true);
				ObjectiveDialouge.SetActive (false);
				PlayerPrefs.SetInt ("tutorial_scuba", 1);
				PlayerPrefs.Save ();
			}
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Closing either tutorial leads to the objective dialogue. Its OK handler then shows both
	/// canvases.
	/// </summary>
	public void TutorialCancel_Button_Click(){
		ObjectiveDialouge.SetActive (true);
		Toturial_scuba.SetActive (false);
		Toturial_shark.SetActive (false);
		GetComponent<AudioSource> ().PlayOneShot (ClickSound);
	}
	public void ObjectiveDialogueOk_Button_Click(){
		MainCanves.SetActive (true);
		ObjectiveDialouge.SetActive (false);
		GeneralCanvas.SetActive (true);
		GetComponent<AudioSource> ().PlayOneShot (ClickSound);
	}

	public void switchcamra(){

	}
		
	/// <summary>
	/// Time.timeScale 0 freezes scaled time. The Timer component is disabled as well, so the
	/// countdown stops.
	/// </summary>
	public void PauseBtn(){
		GetComponent<AudioSource> ().PlayOneShot (ClickSound);
		PauseDialogue.SetActive (true);
		Timeee.GetComponent<Timer> ().enabled = false;
		Time.timeScale = 0f;
		Debug.Log ("pause");
		AdNetwork.Game_Over_Pause_Ads ();
	}
	/// <summary>
	/// Undoes PauseBtn in reverse: time scale back to 1, dialogue hidden, timer re-enabled.
	/// </summary>
	public void ResumeBtn(){
		GetComponent<AudioSource> ().PlayOneShot (ClickSound);
		Time.timeScale = 1;
		PauseDialogue.SetActive (false);
		Timeee.GetComponent<Timer> ().enabled = true;
	}
	public void HomeBtn(){
		GetComponent<AudioSource> ().PlayOneShot (ClickSound);
		// Time.timeScale is global and outlives scene loads, so it is reset here in case the scene
		// is left from the pause dialogue.
		Time.timeScale = 1;
		SceneManager.LoadScene ("Home");
	}
	public void RestartBtn(){
		GetComponent<AudioSource> ().PlayOneShot (ClickSound);
		Time.timeScale = 1;
		SceneManager.LoadScene ("GamePlay");
	}

	/// <summary>
	/// Reuses the objective dialogue as a brief notice: it hides child 1 and rewrites the text
	/// under child 0. Delay_for_Message closes it after 1 second of scaled time, so a pause in
	/// between keeps it open.
	/// </summary>
	public void NextObjective_Message_Display(){
		ObjectiveDialouge.SetActive (true);
		ObjectiveDialouge.transform.GetChild (1).gameObject.SetActive (false);
		ObjectiveDialouge.transform.GetChild (0).transform.GetChild (1).GetComponent<Text> ().text = "-> Reach at Next indicated point!\n  Follow the Map!!!";
		StartCoroutine (Delay_for_Message ());
	}


	/// <summary>
	/// Hides both canvases, then LevelCompleteDelay stores "complete" and loads LevelComplete 2
	/// seconds later.
	/// </summary>
	public void LevelCompleted(){
		MainCanves.SetActive (false);
		GeneralCanvas.SetActive (false);
		StartCoroutine (LevelCompleteDelay ());
	}

	public void LevelFailed(){
		MainCanves.SetActive (false);
		GeneralCanvas.SetActive (false);
		FailDialouge.SetActive (true);
		StartCoroutine (Delay ());
	}
	IEnumerator Delay_for_Message(){
		yield return new WaitForSeconds (1.0f);
		ObjectiveDialouge.SetActive (false);	
	}
	IEnumerator Delay(){
		yield return new WaitForSeconds (2.0f);
		PlayerPrefs.SetString("LevelEnd", "GameOver");
		PlayerPrefs.Save ();
		SceneManager.LoadScene ("LevelComplete");
	}
	IEnumerator LevelCompleteDelay(){
		yield return new WaitForSeconds (2.0f);
		PlayerPrefs.SetString ("LevelEnd", "complete");
		PlayerPrefs.Save ();
		SceneManager.LoadScene ("LevelComplete");
	}

	/// <summary>
	/// Shows msg in the fail dialogue and loads LevelComplete after 2 seconds without writing
	/// "LevelEnd". The caller must store that value first, as LevelManager does.
	/// </summary>
	public void MessageDisplayDilaogue(string msg){
		MainCanves.SetActive (false);
		GeneralCanvas.SetActive (false);
		FailDialouge.SetActive (true);
		FailDialouge.transform.GetComponentInChildren<Text> ().text = msg;
		StartCoroutine (DelayForMessageDisplay ());
	}
	IEnumerator DelayForMessageDisplay(){
		yield return new WaitForSeconds (2.0f);
		SceneManager.LoadScene ("LevelComplete");	
	}
}
