/*
 * Counts down a level's time limit and shows it as "minutes : seconds" in the Text on this object.
 * Start resets the level-end values in PlayerPrefs and picks the minutes from the current "Mode"
 * and that mode's level key; seconds start at 0. Update ticks the clock from Time.deltaTime. At
 * 0:0 it stores "GameOver" and timeUp 1. It then either asks the GameController to show a message
 * or, with no controller, loads LevelComplete after 3 s.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Timer : MonoBehaviour {

	float minutes, seconds, miliseconds;
	public GameObject Game_Controller_;

		void Start()
	{
		// Resets the time scale so Time.deltaTime advances even if an earlier scene left time
		// paused.
		Time.timeScale = 1;
		PlayerPrefs.SetString ("LevelEnd", string.Empty);
		PlayerPrefs.Save ();
		PlayerPrefs.SetInt ("timeUp",0);
		PlayerPrefs.Save ();

		string Key;

		if(PlayerPrefs.GetString("Mode").Equals("sharkHunting"))
		{
			// The level number is turned into a string to match the string case labels. GetInt
			// returns 0 for a missing key, and "0" matches no case, so minutes stays 0.
			Key = PlayerPrefs.GetInt("Level_fps").ToString();
			if (Key != null)
			{
				switch (Key)
				{
				case "1":
					minutes = 1;
					break;
				case "2":
					minutes = 3;
					break; 
				case "3":
					minutes = 3;
					break; 
				case "4":
					minutes = 4;
					break; 
				case "5":
					minutes = 4;
					break;
				case "6":
					minutes = 4;
					break;
				case "7":
					minutes = 4;
					break;
				case "9":
					minutes = 4;
					break;
				case "8":
					minutes = 4;
					break;
				case "10":
					minutes = 4;
					break;
				}
			}
		} else if (PlayerPrefs.GetString ("Mode").Equals ("scuba"))
		{
			Key = PlayerPrefs.GetInt("Level_scuba").ToString();
			if (Key != null)
			{
				switch (Key)
				{
				case "1":
					minutes = 4;
					break;
				case "2":
					minutes = 4;
					break; 
				case "3":
					minutes = 4;
					break; 
				case "4":
					minutes = 4;
					break; 
				case "5":
					minutes = 4;
					break;
				case "6":
					minutes = 5;
					break;
				case "7":
					minutes = 5;
					break;
				case "8":
					minutes = 5;
					break;
				case "9":
					minutes = 5;
					break;
				case "10":
					minutes = 5;
					break;
				}
			}

		}else if(PlayerPrefs.GetString("Mode").Equals("shark"))
		{
			switch (PlayerPrefs.GetInt("Level_shark").ToString()) {
			case "1":
				minutes = 2;
				break;

			case "2":
				minutes = 2;
				break;

			case "3":
				minutes = 3;
				break;

			case "4":
				minutes = 3;
				break;

			case "5":
				minutes = 3;
				break;

			case "6":
				minutes = 3;
				break;

			case "7":
				minutes = 4;
				break;

			case "8":
				minutes = 4;
				break;

			case "9":
				minutes = 4;
				break;

			case "10":
				minutes = 4;
				break;
			}
		}
	}

	/// <summary>
	/// miliseconds drains at 100 per second, so one second is taken off about every second. When
	/// seconds are at 0, a minute is borrowed and seconds become 59. With minutes at 3, the first
	/// frame shows 2 : 59.
	/// </summary>
	void Update () {
		if (miliseconds <= 0) 
		{
			if (seconds <= 0) {
				minutes--;
				seconds = 59;
			} else if (seconds >= 0) {
				seconds--;
			}
			miliseconds = 100;
		}
		miliseconds -= Time.deltaTime * 100;
		gameObject.GetComponent<Text> ().text = string.Format ("{0} : {1}", minutes, seconds);

		// This block runs on every frame while the display reads 0 : 0.
		if (minutes == 0 && seconds == 0) {
			PlayerPrefs.SetString ("LevelEnd", "GameOver");
			PlayerPrefs.SetInt ("timeUp",1);
			PlayerPrefs.Save ();
			if(Game_Controller_!=null)	Game_Controller_.GetComponent<GameController> ().SendMessage ("MessageDisplayDilaogue", "Time's Up!!!!");            
			// Without a GameController (the shark scene) TimesUp_Delay ends the level 3 s later.
			else StartCoroutine (TimesUp_Delay ());
           }	
	}
	/// <summary>
	/// Stores "GameOver" in "LevelEnd" again before loading the results scene.
	/// </summary>
	IEnumerator TimesUp_Delay()
	{
		yield return new WaitForSeconds (3f);
		PlayerPrefs.SetString ("LevelEnd", "GameOver");
		PlayerPrefs.Save ();
		UnityEngine.SceneManagement.SceneManager.LoadScene ("LevelComplete");
	}
}
