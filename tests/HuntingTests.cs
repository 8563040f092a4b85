/*
 * Drives GameController, Timer, LevelManager, Spawn_Objects, BoundaryCollider, ScubaHealth and the
 * two level activators through the stub player loop. Each test builds the objects that a scene
 * would hold and sets the PlayerPrefs keys that the scripts read. It then advances Host frames or
 * sends messages, collisions and triggers. Finally it checks active flags, texts, PlayerPrefs and
 * the scene name that was asked for. Timings are checked by running just short of a delay and then
 * just past it.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The hunting and scuba scene: GameController, Timer, LevelManager, the spawner and the diver.
public class HuntingTests : Scene
{
	/// <summary>
	/// Mode is set before the controller exists, so its first frame reads it. The Timer is linked
	/// back to the controller. MainCanves starts shown but GeneralCanvas hidden, so a test can see
	/// the OK button show both.
	/// </summary>
	GameController Controller(string mode)
	{
		PlayerPrefs.SetString("Mode", mode);
		GameController gc = Make("GameController").AddComponent<GameController>();
		gc.gameObject.AddComponent<AudioSource>();
		gc.MainCanves = Make("MainCanvas");
		gc.GeneralCanvas = Make("GeneralCanvas", null, false);
		gc.PauseDialogue = Make("Pause", null, false);
		gc.ObjectiveDialouge = Dialog();
		gc.FailDialouge = Dialog();
		gc.Timeee = Make("Timer");
		gc.Timeee.AddComponent<Text>();
		gc.Timeee.AddComponent<Timer>().Game_Controller_ = gc.gameObject;
		gc.FPS_Player = Make("FPS", null, false);
		gc.FPS_Player_Objects = new[] { Make("gun", null, false) };
		gc.Scuba_Player = Make("Scuba", null, false);
		gc.Scuba_Player_Objects = new[] { Make("fins", null, false) };
		gc.Toturial_shark = Make("TutorialShark", null, false);
		gc.Toturial_scuba = Make("TutorialScuba", null, false);
		return gc;
	}

	[Fact]
	public void HuntingController_TutorialObjectivesPauseAndEnd()
	{
		GameController gc = Controller("sharkHunting");
		Host.Frame();
		Assert.True(gc.FPS_Player.activeSelf && gc.FPS_Player_Objects[0].activeSelf && gc.Toturial_shark.activeSelf);
		Assert.False(gc.Scuba_Player.activeSelf || gc.ObjectiveDialouge.activeSelf);
		gc.TutorialCancel_Button_Click();
		Assert.True(gc.ObjectiveDialouge.activeSelf);
		Assert.False(gc.Toturial_shark.activeSelf);
		gc.ObjectiveDialogueOk_Button_Click();
		Assert.True(gc.MainCanves.activeSelf && gc.GeneralCanvas.activeSelf);
		// Pausing is expected to disable the Timer, set timeScale to 0 and record the pause
		// interstitial. That ad is recorded only while removeAds is not 1, and Reset clears
		// PlayerPrefs.
		gc.PauseBtn();
		Assert.False(gc.Timeee.GetComponent<Timer>().enabled);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("pause interstitial", AdNetwork.lastShown);
		gc.ResumeBtn();
		Assert.True(gc.Timeee.GetComponent<Timer>().enabled);
		Assert.Equal(1, Time.timeScale);
		gc.NextObjective_Message_Display();
		Assert.Contains("Next indicated point", DialogText(gc.ObjectiveDialouge));
		// One second is 50 frames, within which the next-objective message must close itself.
		Host.Run(1);
		Assert.False(gc.ObjectiveDialouge.activeSelf);
		// LevelCompleted waits 2 s: after 95 frames (1.9 s) no scene is asked for, and 5 more
		// frames reach 2.0 s, when LevelEnd and LevelComplete both appear.
		gc.LevelCompleted();
		Host.Run(1.9f);
		Assert.Equal("", SceneName);
		Host.Run(0.1f);
		Assert.Equal("complete", PlayerPrefs.GetString("LevelEnd"));
		Assert.Equal("LevelComplete", SceneName);
	}

	[Fact]
	public void HuntingController_LaterScubaEntryOpensObjectivesAndFailsToGameOver()
	{
		// tutorial_scuba at 1 marks the scuba tutorial as seen, so the objectives open at once and
		// the main canvas stays hidden.
		PlayerPrefs.SetInt("tutorial_scuba", 1);
		GameController gc = Controller("scuba");
		Host.Frame();
		Assert.True(gc.Scuba_Player.activeSelf && gc.Scuba_Player_Objects[0].activeSelf && gc.ObjectiveDialouge.activeSelf);
		Assert.False(gc.Toturial_scuba.activeSelf || gc.MainCanves.activeSelf || gc.FPS_Player.activeSelf);
		gc.LevelFailed();
		Host.Run(2);
		Assert.Equal("GameOver", PlayerPrefs.GetString("LevelEnd"));
		// Restart and Home are checked only through the scene names that the stub records.
		gc.RestartBtn();
		Assert.Equal("GamePlay", SceneName);
		gc.HomeBtn();
		Assert.Equal("Home", SceneName);
	}

	/// <summary>
	/// Level_fps 1 in sharkHunting starts at one minute, shown as "0 : 59" without zero padding
	/// after the first 0.02 s frame. After 589 more frames of 0.1 s (58.92 s in all) it shows "0 :
	/// 1". After 0.2 s more it shows "0 : 0", the controller's fail dialogue says time is up, and 2
	/// s later LevelComplete is asked for.
	/// </summary>
	[Fact]
	public void Timer_CountsDownAndEndsThroughGameControllerMessage()
	{
		PlayerPrefs.SetInt("Level_fps", 1);
		GameController gc = Controller("sharkHunting");
		Host.Frame();
		Assert.Equal("0 : 59", gc.Timeee.GetComponent<Text>().text);
		Host.Run(58.9f, 0.1f);
		Assert.Equal("0 : 1", gc.Timeee.GetComponent<Text>().text);
		Host.Run(0.2f, 0.1f);
		Assert.Equal("0 : 0", gc.Timeee.GetComponent<Text>().text);
		Assert.Equal("GameOver", PlayerPrefs.GetString("LevelEnd"));
		Assert.Equal(1, PlayerPrefs.GetInt("timeUp"));
		Assert.Equal("Time's Up!!!!", gc.FailDialouge.GetComponentInChildren<Text>().text);
		Host.Run(2, 0.1f);
		Assert.Equal("LevelComplete", SceneName);
	}

	/// <summary>
	/// Without a controller, the Timer itself sets LevelEnd when it reaches zero at about 119 s.
	/// The scene change then comes 3 s later: it has not come 2.8 s later, but it has come 3.0 s
	/// later.
	/// </summary>
	[Fact]
	public void Timer_WithoutGameControllerEndsAfterTimesUpDelay()
	{
		PlayerPrefs.SetString("Mode", "shark");
		PlayerPrefs.SetInt("Level_shark", 1);
		Text text = MakeText();
		text.gameObject.AddComponent<Timer>();
		Host.Run(119.1f, 0.1f);
		Assert.Equal("0 : 0", text.text);
		Assert.Equal("GameOver", PlayerPrefs.GetString("LevelEnd"));
		Host.Run(2.8f, 0.1f);
		Assert.Equal("", SceneName);
		Host.Run(0.2f, 0.1f);
		Assert.Equal("LevelComplete", SceneName);
	}

	/// <summary>
	/// Each mode reads its own level key: scuba uses Level_scuba, shark uses Level_shark and
	/// sharkHunting uses Level_fps. A mode outside these shows "-1 : 59". Each Timer sits on a new
	/// object and is checked after its first frame; earlier timers keep running, but only the
	/// newest text is read.
	/// </summary>
	[Fact]
	public void Timer_MinutesFollowTheModeAndItsLevelKey()
	{
		string[] modes = { "scuba", "shark", "sharkHunting", "none" };
		string[] shown = { "4 : 59", "3 : 59", "2 : 59", "-1 : 59" };
		PlayerPrefs.SetInt("Level_scuba", 6);
		PlayerPrefs.SetInt("Level_shark", 7);
		PlayerPrefs.SetInt("Level_fps", 2);
		for (int i = 0; i < modes.Length; i++) {
			PlayerPrefs.SetString("Mode", modes[i]);
			Text text = MakeText();
			text.gameObject.AddComponent<Timer>();
			Host.Frame();
			Assert.Equal(shown[i], text.text);
		}
	}

	/// <summary>
	/// The level manager shares the controller's canvases and holds a sky material, which its first
	/// frame must make the skybox.
	/// </summary>
	LevelManager Hunting(GameController gc)
	{
		LevelManager lm = Make("LevelManager").AddComponent<LevelManager>();
		lm.Total_Killed = MakeText();
		lm.Target_text = MakeText();
		lm.ObjectiveText = MakeText();
		lm.PlayerDeath = Make("PlayerDeath", null, false);
		lm.MainCanvas = gc.MainCanves;
		lm.GeneralCanvas = gc.GeneralCanvas;
		lm.sky_ = new Material();
		lm.Game_Controller_ = gc.gameObject;
		return lm;
	}

	/// <summary>
	/// Level_fps 2 sets a target of 10. Killed_Status is reached through SendMessage. Nine kills
	/// leave LevelEnd empty, and the tenth completes the level.
	/// </summary>
	[Fact]
	public void HuntingLevel_CountsToTargetAndShowsMessages()
	{
		PlayerPrefs.SetInt("Level_fps", 2);
		LevelManager lm = Hunting(Controller("sharkHunting"));
		Host.Frame();
		Assert.Same(lm.sky_, RenderSettings.skybox);
		Assert.Equal("10", lm.Target_text.text);
		Assert.Contains("Shoot 10 Alligators", lm.ObjectiveText.text);
		for (int i = 0; i < 9; i++) lm.SendMessage("Killed_Status");
		Assert.Equal("9", lm.Total_Killed.text);
		Assert.Equal("", PlayerPrefs.GetString("LevelEnd"));
		lm.SendMessage("Killed_Status");
		Assert.Equal("complete", PlayerPrefs.GetString("LevelEnd"));
		Assert.Equal("Mission Completed!!!!", lm.Game_Controller_.GetComponent<GameController>().FailDialouge.GetComponentInChildren<Text>().text);
	}

	/// <summary>
	/// GameOver hides both canvases, shows PlayerDeath and adds exactly one iTween fade object.
	/// LevelEnd is still empty 2.3 s later and set to GameOver by 2.4 s, together with the
	/// lost-life message.
	/// </summary>
	[Fact]
	public void HuntingLevel_GameOverShowsLostLifeAt24Seconds()
	{
		LevelManager lm = Hunting(Controller("sharkHunting"));
		Host.Frame();
		lm.GameOver();
		Assert.False(lm.MainCanvas.activeSelf || lm.GeneralCanvas.activeSelf);
		Assert.True(lm.PlayerDeath.activeSelf);
		Assert.Single(Object.FindObjectsOfType<iTween>());
		Host.Run(2.3f);
		Assert.Equal("", PlayerPrefs.GetString("LevelEnd"));
		Host.Run(0.1f);
		Assert.Equal("GameOver", PlayerPrefs.GetString("LevelEnd"));
		Assert.Equal("You Lost Life!!!!", lm.Game_Controller_.GetComponent<GameController>().FailDialouge.GetComponentInChildren<Text>().text);
	}

	/// <summary>
	/// A level outside 1 to 10 needs only one kill.
	/// </summary>
	[Fact]
	public void HuntingLevel_OutsideOneToTenFirstKillCompletes()
	{
		PlayerPrefs.SetInt("Level_fps", 11);
		LevelManager lm = Hunting(Controller("sharkHunting"));
		Host.Frame();
		lm.SendMessage("Killed_Status");
		Assert.Equal("complete", PlayerPrefs.GetString("LevelEnd"));
	}

	/// <summary>
	/// The template is inactive, yet its clone is shown at the spawn point under Clones_Parent. The
	/// first clone appears 1 s after Start (none at 0.9 s). The second clone appears 4 s after the
	/// first: none at 3.9 s, two at 4.0 s.
	/// </summary>
	[Fact]
	public void Spawner_FirstAfterTimeThenEveryRate()
	{
		PlayerPrefs.SetInt("Level_fps", 1);
		Spawn_Objects s = Make("Spawner").AddComponent<Spawn_Objects>();
		s.Object_Transforms = new[] { Make("point").transform };
		s.Object_Transforms[0].position = new Vector3(1, 2, 3);
		s.Spawner_Objs = new[] { Make("Alligator", null, false) };
		s.Clones_Parent = Make("Clones");
		Host.Frame();
		Host.Run(0.9f);
		Assert.Equal(0, s.Clones_Parent.transform.childCount);
		Host.Run(0.1f);
		Transform clone = s.Clones_Parent.transform.GetChild(0);
		Assert.True(clone.gameObject.activeSelf);
		Assert.Equal("(1, 2, 3)", clone.position.ToString());
		Host.Run(3.9f);
		Assert.Equal(1, s.Clones_Parent.transform.childCount);
		Host.Run(0.1f);
		Assert.Equal(2, s.Clones_Parent.transform.childCount);
	}

	/// <summary>
	/// Host.Trigger adds a Collider when the object has none. The tagged objects end at the end of
	/// the frame and then compare equal to null, while the untagged diver stays.
	/// </summary>
	[Fact]
	public void Boundary_DestroysFleshAndCrocoDeathOnly()
	{
		GameObject boundary = Make("Boundary"), flesh = Make("flesh"), croco = Make("croco"), diver = Make("diver");
		boundary.AddComponent<BoundaryCollider>();
		flesh.tag = "Flesh";
		croco.tag = "crocoDeath";
		foreach (GameObject o in new[] { flesh, croco, diver }) Host.Trigger(boundary, o);
		Host.Frame();
		Assert.True(flesh == null && croco == null);
		Assert.True(diver != null);
	}

	/// <summary>
	/// Two collisions in the same instant cost one bite: the bar goes from 1 to 0.8, one pain
	/// overlay and one bite sound. The shark faces the eyes at (-5, 0, 0), since atan2(-5, 0) is
	/// -90°, stored as 270. Leaving the collision resumes the shark and sets its yaw back to 0.
	/// </summary>
	[Fact]
	public void Diver_SharkBitesOnceASecondAndEndsTheLevel()
	{
		GameObject parent = Make("Player"), diver = Make("Diver", parent), gear = Make("gear", parent), tank = Make("tank", diver);
		ScubaHealth h = diver.AddComponent<ScubaHealth>();
		Audio(diver);
		h.PlayerHealthBar = Make("bar");
		h.painFadeObj = PainFadePrefab();
		h.LookAtObject = Make("eyes");
		h.LookAtObject.transform.position = new Vector3(-5, 0, 0);
		h.AttackSound_ = bite;
		h.PlayerDeath = Make("PlayerDeath", null, false);
		h.MainCanvas = Make("MainCanvas");
		h.GeneralCanvas = Make("GeneralCanvas");
		h.Shark = Make("LevelShark");
		h.Shark.AddComponent<hoMove>();
		GameObject shark = Make("shark");
		shark.tag = "sharks";
		shark.AddComponent<hoMove>().speed = 0;
		shark.AddComponent<Animation>();
		Host.Frame();
		Host.Collide(diver, shark, "OnCollisionEnter");
		Host.Collide(diver, shark, "OnCollisionEnter");
		Assert.Equal(0.8f, h.PlayerHealthBar.transform.localScale.x, 3);
		Assert.True(shark.GetComponent<hoMove>().paused);
		Assert.Equal(270, shark.transform.localEulerAngles.y, 3);
		Assert.Equal(1, PainFades);
		Assert.Equal(new[] { bite }, Audio(diver).played);
		Host.Collide(diver, shark, "OnCollisionExit");
		Assert.False(shark.GetComponent<hoMove>().paused);
		Assert.Equal(0, shark.transform.localEulerAngles.y);
		// A bite only 0.9 s after the last one does nothing. At 1.0 s, with the bar set to 0.05, a
		// bite kills the diver. That hides the canvases, the diver's tank and the gear beside it
		// under Player.
		Host.Run(0.9f);
		Host.Collide(diver, shark, "OnCollisionEnter");
		Assert.Equal(0.8f, h.PlayerHealthBar.transform.localScale.x, 3);
		h.PlayerHealthBar.transform.localScale = new Vector3(0.05f, 1, 1);
		Host.Run(0.1f);
		Host.Collide(diver, shark, "OnCollisionEnter");
		Assert.False(h.MainCanvas.activeSelf || h.GeneralCanvas.activeSelf || tank.activeSelf || gear.activeSelf);
		Assert.True(h.PlayerDeath.activeSelf);
		// After death, the level shark is paused by 1.4 s. The scene is asked for between 4.3 s
		// and 4.4 s, when LevelEnd becomes GameOver.
		Host.Run(1.4f);
		Assert.True(h.Shark.GetComponent<hoMove>().paused);
		Host.Run(2.9f);
		Assert.Equal("", SceneName);
		Host.Run(0.1f);
		Assert.Equal("GameOver", PlayerPrefs.GetString("LevelEnd"));
		Assert.Equal("LevelComplete", SceneName);
	}

	/// <summary>
	/// The stored level chooses the child by index level − 1: scuba level 2 shows child 1 and shark
	/// level 3 shows child 2. The scuba activator also writes its objective text.
	/// </summary>
	[Fact]
	public void LevelActivators_EnableTheStoredLevelsChild()
	{
		PlayerPrefs.SetInt("Level_scuba", 2);
		PlayerPrefs.SetInt("Level_shark", 3);
		GameObject scuba = Make("ScubaLevels"), shark = Make("SharkLevels");
		for (int i = 0; i < 3; i++) {
			Make("level", scuba, false);
			Make("level", shark, false);
		}
		LevelActivator a = scuba.AddComponent<LevelActivator>();
		a.ObjectiveText = MakeText();
		shark.AddComponent<LevelActivatorBasic>().PrefName = "Level_shark";
		Host.Frame();
		Assert.True(scuba.transform.GetChild(1).gameObject.activeSelf);
		Assert.False(scuba.transform.GetChild(0).gameObject.activeSelf || scuba.transform.GetChild(2).gameObject.activeSelf);
		Assert.True(shark.transform.GetChild(2).gameObject.activeSelf);
		Assert.Contains("Scuba Diving", a.ObjectiveText.text);
	}
}
