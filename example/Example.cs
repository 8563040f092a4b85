// The start: plays shark level 1 as Unity would. Scenes are not written, so this builds the
// SharkGamePlay and LevelComplete objects in code, with their fields set as a scene holds them, and
// does the host's part: frames, the collision and the clicks.
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

static class Example
{
	/// <summary>
	/// The parent is set before SetActive, so an object made active under an inactive parent still
	/// counts as inactive in the hierarchy until that parent is shown.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	static Text MakeText(string name, GameObject parent = null)
	{
		return Make(name, parent).AddComponent<Text>();
	}

	static void Main()
	{
		// As the level selection would: shark mode, level 1, with level 1 unlocked on a first run.
		PlayerPrefs.SetString("Mode", "shark");
		PlayerPrefs.SetInt("Level_shark", 1);
		// The unlock count is set only when it is 0, so a higher unlock left by an earlier run is
		// kept.
		if (PlayerPrefs.GetInt("unlocking_no_pref_shark") == 0) PlayerPrefs.SetInt("unlocking_no_pref_shark", 1);
		// Any value but 1 counts as a first run. That value survives between runs through
		// PlayerPrefs.txt only if something calls PlayerPrefs.Save.
		bool firstRun = PlayerPrefs.GetInt("Animation_shark") != 1;
		Console.WriteLine("step: SharkGamePlay, " + (firstRun ? "first entry" : "PlayerPrefs read back, intro and tutorial skipped"));

		// The MainCamera tag lets Camera.main find this camera.
		GameObject mainCam = Make("Main Camera");
		mainCam.tag = "MainCamera";
		mainCam.AddComponent<Camera>();
		GameObject painFade = Make("PainFade");
		painFade.AddComponent<PainFade>();

		GameObject rig = Make("SharkRig");
		rig.AddComponent<PlayerScript>();
		// The shark sits under the rig that holds PlayerScript, so GetComponentInParent from the
		// shark reaches it. The shark's Swimmer child and the rig's Camera start hidden.
		GameObject shark = Make("Shark", rig);
		shark.tag = "sharkPlayer";
		shark.AddComponent<Animation>();
		Make("Swimmer", shark, false);
		Make("Camera", rig, false);

		GameController_Basic gc = Make("GameController").AddComponent<GameController_Basic>();
		gc.gameObject.AddComponent<AudioSource>();
		// Of the controller's objects, only JoyStickCam with its joystick and knob and the intro
		// camera start shown; the canvases, dialogues and panels start hidden as the scene stores
		// them.
		gc.MainCanves = Make("MainCanvas", null, false);
		gc.GeneralCanves = Make("GeneralCanvas", null, false);
		gc.PauseDialogue = Make("PauseDialogue", null, false);
		gc.ObjectiveDialouge = Make("ObjectiveDialogue", null, false);
		// In the stub, an AudioSource playing this clip reports isPlaying for 6 s of game time.
		gc.ObjectiveDialouge.AddComponent<AudioSource>().clip = new AudioClip("objectives", 6);
		gc.FailDialouge = Make("FailDialogue", null, false);
		// Message is the only Text under FailDialogue, so GetComponentInChildren on the shown
		// dialogue finds it. It is printed after the level ends.
		GameObject panel = Make("Panel", gc.FailDialouge);
		Make("Title", panel);
		Text message = MakeText("Message", panel);
		gc.JoyStickCam = Make("JoyStickCam");
		Make("Knob", Make("Joystick", gc.JoyStickCam));
		gc.Toturial_shark = Make("Tutorial", null, false);
		gc.Objectives = Make("Objectives", null, false);
		gc.AnimationShark = Make("Intro", null, false);
		gc.SharkItems = new[] { Make("SharkItems", null, false) };
		gc.InitialCams = new[] { Make("IntroCamera") };
		gc.SharkAttackBtn = Make("AttackButton", null, false);
		gc.SharkPlayer = shark;
		gc.painFadeObj = painFade;

		SharkSimLevelManager level = Make("Level").AddComponent<SharkSimLevelManager>();
		level.gameObject.AddComponent<AudioSource>();
		level.Total_Killed = MakeText("Killed");
		level.Target_text = MakeText("Target");
		level.ObjectiveText = MakeText("Objective");
		// The level manager and the controller share the same two canvas objects, so either script
		// hiding one hides it for both.
		level.MainCanvas = gc.MainCanves;
		level.GeneralCanvas = gc.GeneralCanves;
		level.PlayerDeath = Make("PlayerDeath", null, false);
		level.Game_Controller = gc.gameObject;

		// The swimmer is a child of Level and tagged targets. Its animator gets the camera,
		// controller and pain overlay that a scene would link.
		GameObject swimmer = Make("Swimmer", level.gameObject);
		swimmer.tag = "targets";
		Make("lookAt", swimmer);
		swimmer.AddComponent<Animator>();
		swimmer.AddComponent<hoMove>();
		BasicCharacterAnimator bitten = swimmer.AddComponent<BasicCharacterAnimator>();
		bitten.IsSwim = true;
		bitten.MainCam = mainCam;
		bitten.Game_Controller = gc.gameObject;
		bitten.painFadeObj = painFade;

		// 3.1 s is 155 frames of 0.02 s, and 0.1 s is 5 frames. The objective text is read only
		// after these frames have run Awake and Start.
		Host.Run(firstRun ? 3.1f : 0.1f);
		Console.WriteLine("step: objective " + level.ObjectiveText.text.Replace("\n", " "));
		// The tutorial is closed only when it is shown, so a later run clicks no hidden panel.
		if (gc.Toturial_shark.activeSelf) {
			Console.WriteLine("step: tutorial shown, closed");
			gc.TutorialCancel_Button_Click();
		}
		// One more second (50 frames) runs before OK is pressed.
		Host.Run(1);
		gc.ObjectiveDialogueOk_Button_Click();
		Console.WriteLine("step: OK pressed, attack button " + (gc.SharkAttackBtn.activeSelf ? "shown" : "hidden"));

		// The shark object holds no MonoBehaviour, so only the swimmer's scripts receive the
		// collision, with the shark as the other object.
		Host.Collide(shark, swimmer, "OnCollisionEnter");
		Console.WriteLine("step: shark bit the swimmer, kills " + level.Total_Killed.text + " of " + level.Target_text.text);
		// The loop is capped at 1000 frames (20 s of game time), so a level that never asks for
		// LevelComplete still lets the run finish.
		for (int i = 0; i < 1000 && SceneManager.GetActiveScene().name != "LevelComplete"; i++) Host.Frame();
		Console.WriteLine("step: message \"" + message.text.Replace("\n", " ") + "\"");
		Console.WriteLine("step: " + SceneManager.GetActiveScene().name + " asked for at " + Time.time.ToString("0.00") + " s");
		// LoadScene queues every existing object for destruction. One more frame ends whatever is
		// still queued, and objects made after it are not in that queue.
		Host.Frame();

		// The results screen is built after the scene change, with its panels and Next hidden; the
		// next frame runs its Awake and Start.
		LevelCompleteScript results = Make("LevelComplete").AddComponent<LevelCompleteScript>();
		results.homeButton = Make("Home");
		results.RefreshButton = Make("Refresh");
		results.NextButton = Make("Next", null, false);
		results.RateDialog = Make("RateDialog", null, false);
		results.dialogue = Make("Dialogue", null, false);
		results.overText = Make("OverText", null, false);
		results.CompleteText = Make("CompleteText", null, false);
		results.TimesUptext = Make("TimesUpText", null, false);
		results.Loading = Make("Loading", null, false);
		Host.Frame();
		Console.WriteLine("step: " + (results.CompleteText.activeSelf ? "completion panel" : "game over panel") + " shown, Next " + (results.NextButton.activeSelf ? "shown" : "hidden"));
		Console.WriteLine("step: Level " + PlayerPrefs.GetInt("unlocking_no_pref_shark") + " unlocked");
	}
}
