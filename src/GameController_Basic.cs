/*
 * Drives the shark-player scene. On the first launch it plays an intro animation for 3 seconds
 * before the tutorial-or-objective choice; later launches make that choice at once. The objective
 * dialogue's voice clip starts after 1 second and stops at 8 seconds. Pressing OK switches from
 * the intro cameras to the shark items and attack button. Pause and resume also toggle the
 * PlayerScript that moves the shark. A bite hit goes through DecreaseSharkHealthBool, which plays
 * a bite clip and locks further bites for 0.8 seconds of scaled time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameController_Basic : MonoBehaviour {

	int currentindexcamra;
	public GameObject MainCanves;
	public GameObject PauseDialogue, ObjectiveDialouge, FailDialouge, GeneralCanves;
	public GameObject JoyStickCam;
	public GameObject Timeee;
	public GameObject Timebar;
	private GameObject Current_Bus;
	public GameObject map_;
	public GameObject Toturial_shark;
	// shark player items
	public GameObject[] SharkItems;
	public GameObject[] InitialCams;
	public GameObject painFadeObj;
	public Texture2D painTexture;
	/// <summary>
	/// Red tint handed to PainFade.FadeIn by InstantiateBlood.
	/// </summary>
	private Color PainColor = new Color(1.0f, 0.0f, 0.0f, 2f);
	//shark player animator
	public GameObject SharkPlayer;
	public GameObject SharkAttackBtn;
	//buttons Sound
	public AudioClip ClickSound;
    public GameObject AnimationShark;
    public GameObject Objectives;
   



    // Use this for initialization
    void Awake () {
        // The coroutines started below wait in scaled time and would never finish if the time
        // scale were still 0 from an earlier scene.
        Time.timeScale = 1;
        // The flag is saved before the animation ends, so the intro plays only while
        // "Animation_shark" is not yet 1.
        if (PlayerPrefs.GetInt("Animation_shark") != 1)
        {
            AnimationShark.SetActive(true);
            PlayerPrefs.SetInt("Animation_shark", 1);
            PlayerPrefs.Save();
            
            StartCoroutine(FirstEntry());

        }
        else
        {
            Tutorial_or_Objective();
        }
        // Adds iTween's camera-fade overlay and starts its fade tweens, amount 1 over 1 second, so
        // the scene opens with a fade.
        iTween.CameraFadeAdd();
        iTween.CameraFadeTo(1, 1);
        iTween.CameraFadeFrom(1, 1);

    }

    public void Tutorial_or_Objective(){
		// Uses its own key, "tutorial_shark_mode", separate from the flags GameController uses.
		if (PlayerPrefs.GetInt ("tutorial_shark_mode") == 1) {
            //Objectives Shark
            MainCanves.SetActive(true);
            Objectives.SetActive(true);
            Toturial_shark.SetActive (false);
			ObjectiveDialouge.SetActive (true);
            // Both coroutines start together, so the voice runs from 1 s to 8 s after the dialogue
            // opens, about 7 seconds at most.
            StartCoroutine(PlaySound());
            StartCoroutine(StopSound());
        } else {
			Toturial_shark.SetActive (true);
			ObjectiveDialouge.SetActive (false);
			PlayerPrefs.SetInt ("tutorial_shark_mode", 1);
			PlayerPrefs.Save ();
		}
	}
    /// <summary>
    /// Holds the tutorial-or-objective choice until the 3-second intro animation has been hidden.
    /// </summary>
    IEnumerator FirstEntry()
    {
        yield return new WaitForSeconds(3.0f);
        AnimationShark.SetActive(false);
        Tutorial_or_Objective();
    }
    IEnumerator PlaySound()
    {
        yield return new WaitForSeconds(1.0f);
        ObjectiveDialouge.GetComponent<AudioSource>().Play();
    }

    IEnumerator StopSound()
    {
        yield return new WaitForSeconds(8);
        ObjectiveDialouge.GetComponent<AudioSource>().Stop();
    }

    // Use this for initialization
    void Start () {
		PlayerPrefs.SetInt ("timeUp", 0);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Repeats the camera fade and the objective-voice timing that Tutorial_or_Objective uses when
	/// the tutorial is skipped.
	/// </summary>
	public void TutorialCancel_Button_Click(){
        iTween.CameraFadeAdd();
        iTween.CameraFadeTo(1, 1);
        iTween.CameraFadeFrom(1, 1);
        MainCanves.SetActive (true);
        Objectives.SetActive(true);
        ObjectiveDialouge.SetActive(true);
        Toturial_shark.SetActive (false);
		GetComponent<AudioSource> ().PlayOneShot (ClickSound);
        StartCoroutine(PlaySound());
        StartCoroutine(StopSound());
    }
    /// <summary>
    /// Enables every shark item and disables every intro camera, then reveals the HUD and the
    /// attack button.
    /// </summary>
    public void ObjectiveDialogueOk_Button_Click(){
		MainCanves.SetActive (true);
		for (int i = 0; i < SharkItems.Length; i++) {
			SharkItems [i].gameObject.SetActive (true);
		}
		for (int i = 0; i < InitialCams.Length; i++) {
			InitialCams [i].gameObject.SetActive (false);
		}
		GeneralCanves.SetActive (true);
		ObjectiveDialouge.SetActive (false);
		SharkAttackBtn.SetActive (true);
		GetComponent<AudioSource> ().PlayOneShot (ClickSound);
	}

	public void PauseBtn(){
		GetComponent<AudioSource> ().PlayOneShot (ClickSound);
		// GetComponentInParent checks SharkPlayer itself first, then its parents, for the movement
		// script to freeze.
		SharkPlayer.GetComponentInParent<PlayerScript> ().enabled = false;
		PauseDialogue.SetActive (true);
		Timeee.GetComponent<Timer> ().enabled = false;
		Time.timeScale = 0f;
		Debug.Log ("pause");
	}
	public void ResumeBtn(){
		GetComponent<AudioSource> ().PlayOneShot (ClickSound);
		SharkPlayer.GetComponentInParent<PlayerScript> ().enabled = true;
		Time.timeScale = 1;
		PauseDialogue.SetActive (false);
		Timeee.GetComponent<Timer> ().enabled = true;
	}
	public void HomeBtn(){
		GetComponent<AudioSource> ().PlayOneShot (ClickSound);
		Time.timeScale = 1;
		SceneManager.LoadScene ("Home");
	}
	public void RestartBtn(){
		GetComponent<AudioSource> ().PlayOneShot (ClickSound);
		Time.timeScale = 1;
		// Restarts the shark scene, unlike GameController, which reloads "GamePlay".
		SceneManager.LoadScene ("SharkGamePlay");
	}
	public void NextObjective_Message_Display(){
		ObjectiveDialouge.SetActive (true);
		ObjectiveDialouge.transform.GetChild (1).gameObject.SetActive (false);
		ObjectiveDialouge.transform.GetChild (0).transform.GetChild (1).GetComponent<Text> ().text = "-> Reach at Next indicated point!\n  Follow the Map!!!";
		StartCoroutine (Delay_for_Message ());
	}


	/// <summary>
	/// Leaves GeneralCanves visible during the 2-second wait, which LevelFailed hides.
	/// </summary>
	public void LevelCompleted(){
		MainCanves.SetActive (false);
		StartCoroutine (LevelCompleteDelay ());
	}

	public void LevelFailed(){
		MainCanves.SetActive (false);
		GeneralCanves.SetActive (false);
		FailDialouge.SetActive (true);
		StartCoroutine (Delay ());
	}
	/// <summary>
	/// Only changes the dialogue text. It loads no scene and writes no "LevelEnd".
	/// </summary>
	public void LevelCompleteMsg(){
		FailDialouge.SetActive (true);
		FailDialouge.transform.GetChild (0).transform.GetChild (1).GetComponent<Text> ().text = "-> Victory!!!\n  Mission Completed...";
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
	public void HideAllControls(){
		GeneralCanves.SetActive (false);
		MainCanves.SetActive (false);
		JoyStickCam.SetActive (false);
	}
	/// <summary>
	/// Moves the joystick knob (child 0 of child 0) back to its local origin so it does not
	/// reappear off-centre.
	/// </summary>
	public void ResetAllControls(){
		GeneralCanves.SetActive (true);
		MainCanves.SetActive (true);
		JoyStickCam.SetActive (true);
		JoyStickCam.transform.GetChild (0).transform.GetChild (0).transform.localPosition = new Vector3 (0, 0, 0);
	}

	/// <summary>
	/// Static, so other scripts can read it without a reference, and it keeps its value across
	/// scene loads.
	/// </summary>
	public static bool DecreaseHealths = false;
	private bool ResetBool = true;
	/// <summary>
	/// ResetBool opens and closes the bite lock. Example: calls at 0 s and 0.5 s play the bite
	/// once, and a call at 0.9 s plays it again after ResetSharkPlayer reopened the lock at 0.8 s.
	/// </summary>
	public void DecreaseSharkHealthBool(bool val){
		if (ResetBool) {
			DecreaseHealths = val;
			SharkPlayer.transform.parent.GetComponent<PlayerScript> ().enabled = false;
			SharkPlayer.GetComponent<Animation> ().Play ("PA_SharkBiteClip");
			StartCoroutine (ResetSharkPlayer ());
			ResetBool = false;
		}
	}
	public void InstantiateBlood(){
		// Spawns a new pain-fade object on each call and fades it in with the red tint and
		// texture.
		Instantiate (painFadeObj).GetComponent<PainFade> ().FadeIn (PainColor, painTexture,0.75f);
	}
	IEnumerator ResetSharkPlayer(){
		// Scaled-time wait: during a pause the lock stays closed and the movement script stays off
		// until play resumes.
		yield return new WaitForSeconds (0.8f);
		SharkPlayer.transform.parent.GetComponent<PlayerScript> ().enabled = true;
		ResetBool = true;
	}
}
