/*
 * Runs the alligator-hunting objective. Start sets the kill target from "Level_fps" and writes it
 * into the HUD. Each Killed_Status call adds a kill, and reaching the target stores "complete" and
 * asks GameController to show a message. That message loads LevelComplete after 2 seconds.
 * GameOver hides the HUD, shows the death object and stores "GameOver" after 2.4 seconds before
 * the same message step.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

public class LevelManager : MonoBehaviour {
	private int totalKilled;
	public Text Total_Killed;
	private int Target;
	public Text Target_text;
	public GameObject PlayerDeath;
	public GameObject MainCanvas, GeneralCanvas; 
	public GameObject Shark;
	public Text ObjectiveText;
	public Material sky_;
    public GameObject Game_Controller_;

	void Awake(){
		// Set in Awake so the level's sky is in place before the first frame renders.
		RenderSettings.skybox = sky_;
	}
	// Use this for initialization
	void Start () {
		totalKilled = 0;
		// A level outside 1–10 leaves Target at 0, so the first kill already meets it.
		switch (PlayerPrefs.GetInt ("Level_fps")) {
		case 1:
			Target = 3;
			break;
		case 2:
			Target = 10;
			break;
		case 3:
			Target = 15;
			break;
		case 4:
			Target = 20;
			break;
		case 5:
			Target = 25;
			break;
		case 6:
			Target = 30;
			break;
		case 7:
			Target = 30;
			break;
		case 8:
			Target = 33;
			break;
		case 9:
			Target = 33;
			break;
		case 10:
			Target = 35;
			break;
		}
		Target_text.text = Target.ToString();
		ObjectiveText.text = "-> Shoot " + Target + " Alligators to Save yourself!\n-> Beware of Attacking Alligators!";
	}
	
	// Update is called once per frame
	void Update () {
	}
	void Killed_Status(){
		totalKilled++;
		Total_Killed.text = totalKilled.ToString();
		// Example: with Target 3, the third call stores "complete" and sends the message.
		if (totalKilled >= Target) {
            PlayerPrefs.SetString ("LevelEnd", "complete");
            PlayerPrefs.Save ();
            if(Game_Controller_ != null)
            {
                // SendMessage calls MessageDisplayDilaogue by name on the controller's GameObject.
                // Because "LevelEnd" was saved just above, LevelCompleteScript takes the
                // completion branch.
                Game_Controller_.GetComponent<GameController>().SendMessage("MessageDisplayDilaogue" , "Mission Completed!!!!");
            }
		}
	}
	IEnumerator Delay (){
		yield return new WaitForSeconds (2.0f);
        PlayerPrefs.SetString ("LevelEnd", "complete");
		PlayerPrefs.Save ();
        SceneManager.LoadScene ("LevelComplete");
		Debug.Log ("Completed");
	}
	IEnumerator DelayDeath (){
		yield return new WaitForSeconds (4.0f);
		iTween.CameraFadeAdd ();
		iTween.CameraFadeTo (1, 1);
	}

	IEnumerator LoadGameOver (){
		yield return new WaitForSeconds (2.4f);
		PlayerPrefs.SetString("LevelEnd", "GameOver");
		PlayerPrefs.Save ();
        if (Game_Controller_ != null)
        {
            Game_Controller_.GetComponent<GameController>().SendMessage("MessageDisplayDilaogue", "You Lost Life!!!!");
        }
        Debug.Log ("over");
	}
	IEnumerator StopShark(){
		yield return new WaitForSeconds (1.35f);
	}
	/// <summary>
	/// Death sequence: after 2.4 s "GameOver" is saved and the message shown, and that message
	/// loads LevelComplete 2 s later, at 4.4 s. The fade in DelayDeath starts at 4 s, just before
	/// that load.
	/// </summary>
	public void GameOver(){
		MainCanvas.SetActive (false);
		GeneralCanvas.SetActive (false);
		PlayerDeath.SetActive (true);
		// Adds the iTween fade overlay and fades in from full over 1 second as the death object
		// appears.
		iTween.CameraFadeAdd ();
		iTween.CameraFadeFrom (1, 1f);
		StartCoroutine (DelayDeath ());
		StartCoroutine (StopShark ());
		StartCoroutine (LoadGameOver ());
	}
}
