/*
 * Holds the kill objective for the shark mode. Awake reads "Level_shark" from PlayerPrefs to set
 * the target count and objective text for levels 1 to 10; for any other value Target stays 0 and
 * the text is unchanged. Killed_Status is reached by SendMessage, which SharkFight sends for each
 * kill. When kills reach the target, it hides the UI and shows the completion message. It also
 * schedules the LevelComplete scene with "complete" stored in "LevelEnd". GameOver runs the death
 * sequence: camera fade, then a shark pause, then the LevelComplete scene with "GameOver".
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SharkSimLevelManager : MonoBehaviour {

	int totalKilled;
	public Text Total_Killed;
	int Target;
	public Text Target_text;
	public GameObject PlayerDeath,MainCanvas,GeneralCanvas,Shark;
	public Text ObjectiveText;
	public GameObject Game_Controller,Minimap;

	// Use this for initialization
	void Awake()
	{
		totalKilled = 0;
		switch (PlayerPrefs.GetInt ("Level_shark")) {

		case 1:
			Target = 1;
			ObjectiveText.GetComponent<Text> ().text = "     Humans are Swimming!!!\nKill " + Target + " of them before they escape!";
			break;
		case 2:
			Target = 2;
			ObjectiveText.GetComponent<Text> ().text = "     Dolphins are Swimming!!!\nEat " + Target + " Dolphins to Stay Alive!";
			break;
		case 3:
			Target = 2;
			ObjectiveText.GetComponent<Text> ().text = "     Scuba Divers are on Boat!!!\nAttack on " + Target + " Boats & Kill Divers!";
			break;
		case 4:
			Target = 2;
			ObjectiveText.GetComponent<Text> ().text = "     Fight with Hungry Sharks!!!\nAttack on " + Target + " Sharks & Kill them!";
			break;
		case 5:
			Target = 4;
			ObjectiveText.GetComponent<Text> ().text = "     Scuba Divers are Swimming!!!\nKill " + Target + " Divers before they escape!";
			break;
		case 6:
			Target = 5;
			ObjectiveText.GetComponent<Text> ().text = "  Scuba Divers and Dolphins are\n   Swimming!!! Kill all of them!";
			break;
		case 7:
			Target = 3;
			ObjectiveText.GetComponent<Text> ().text = "     Scuba Divers are on Boat!!!\nAttack on " + Target + " Boats & Kill Divers!";
			break;
		case 8:
			Target = 3;
			ObjectiveText.GetComponent<Text> ().text = "     Fight with Hungry Sharks!!!\nAttack on " + Target + " Sharks & Kill them!";
			break;
		case 9:
			Target = 7;
			ObjectiveText.GetComponent<Text> ().text = "  Scuba Divers and Dolphins are\n   Swimming!!! Kill all of them!";
			break;
		case 10:
			Target = 4;
			ObjectiveText.GetComponent<Text> ().text = "     Dolphins are Swimming!!!\nEat " + Target + " of them to Stay Alive!";
			break;
		}
		// Shows the goal chosen above next to the kill counter that Killed_Status updates.
		Target_text.GetComponent<Text> ().text = Target.ToString ();
	}
	void Start () 
	{
	}
	/// <summary>
	/// Each call adds one kill and updates the counter. On level 5, for example, the target is 4,
	/// so the fourth call ends the level. Because the check is &gt;=, a call after the target has
	/// been reached runs the completion steps again.
	/// </summary>
	void Killed_Status()
	{
		totalKilled++;
		Total_Killed.GetComponent<Text> ().text = totalKilled.ToString();
		if (totalKilled >= Target) 
		{
			MainCanvas.SetActive (false);
			GeneralCanvas.SetActive (false);
			if(Minimap!=null) Minimap.SetActive (false);
			// Delay loads the next scene at 3.4 s. On levels other than 4 and 8, DelayMsg shows
			// the message at 2.8 s, 0.6 s before that load.
			StartCoroutine (Delay());

			// Levels 4 and 8, the shark-fight levels, show the completion message right away; the
			// others show it at 2.8 s through DelayMsg.
			if (PlayerPrefs.GetInt ("Level_shark") == 4 || PlayerPrefs.GetInt ("Level_shark") == 8) 
			{
				Game_Controller.GetComponent<GameController_Basic> ().SendMessage ("LevelCompleteMsg"); 
				Game_Controller.GetComponent<GameController_Basic> ().SendMessage ("HideAllControls");
			}
			else StartCoroutine (DelayMsg ());

		}
		Debug.Log ("killing--Status");
	}
	IEnumerator DelayMsg ()
	{
		yield return new WaitForSeconds (2.8f);
		Game_Controller.GetComponent<GameController_Basic> ().SendMessage ("LevelCompleteMsg"); 
	}
	/// <summary>
	/// Hides both canvases again, then stores "complete" for the LevelComplete scene before loading
	/// it.
	/// </summary>
	IEnumerator Delay()
	{
		yield return new WaitForSeconds (3.4f);
		GeneralCanvas.SetActive (false);
		MainCanvas.SetActive (false);
		PlayerPrefs.SetString ("LevelEnd", "complete");
		PlayerPrefs.Save ();
		UnityEngine.SceneManagement.SceneManager.LoadScene ("LevelComplete");
		Debug.Log ("Completed");
	}
	IEnumerator DelayDeath()
	{
		yield return new WaitForSeconds (2f);
		iTween.CameraFadeAdd ();
		iTween.CameraFadeTo (1, 1);
	}
	IEnumerator LoadGameOver()
	{
		yield return new WaitForSeconds (2.2f);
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
	/// Same steps as the diver's death sequence but without hiding children: the shark pauses at
	/// 1.35 s, the fade-out starts at 2 s, and the scene loads at 2.2 s.
	/// </summary>
	public void GameOver()
	{
		MainCanvas.SetActive (false);
		GeneralCanvas.SetActive (false);
		PlayerDeath.SetActive (true);
		iTween.CameraFadeAdd ();
		iTween.CameraFadeFrom (1, 1);
		StartCoroutine (DelayDeath());
		StartCoroutine (StopShark());
		StartCoroutine (LoadGameOver());
	}
}
