/*
 * Drives the shark game scene through GameController_Basic, SharkSimLevelManager and the target
 * scripts. Build writes the PlayerPrefs the controller reads, builds camera, player, controller
 * and level with the Scene helpers, and keeps them in fields for the test. Each test then adds its
 * targets (swimmers, a boat or a fighting shark), starts the scene with one Host frame, and drives
 * collisions or button methods. It checks kill counts, active flags, played sounds, PlayerPrefs
 * and the scene that loads. Delays are checked just before and just after each expected time.
 */
using UnityEngine;
using Xunit;

// The shark scene: GameController_Basic, SharkSimLevelManager, the swimmers, boats and sharks bitten.
public class SharkTests : Scene
{
	/// <summary>
	/// Filled by Build, which every test that uses them calls first.
	/// </summary>
	GameObject shark, mainCam;
	GameController_Basic gc;
	SharkSimLevelManager level;

	void Build(int levelNo)
	{
		PlayerPrefs.SetString("Mode", "shark");
		PlayerPrefs.SetInt("Level_shark", levelNo);
		// With these two flags at 1 the controller skips the intro and the tutorial.
		// SharkController_FirstEntryShowsIntroThenTutorialThenObjectives deletes them to see both.
		PlayerPrefs.SetInt("Animation_shark", 1);
		PlayerPrefs.SetInt("tutorial_shark_mode", 1);
		mainCam = MainCamera();
		shark = SharkPlayer();
		gc = SharkController(shark);
		level = SharkLevel(gc);
	}

	[Fact]
	public void SharkLevel_CountsTwoBittenSwimmersAndLoadsLevelComplete()
	{
		Build(2);
		// Level 2 asks for two dolphins, so two targets share the name Dolphin and Target_text
		// reads 2.
		BasicCharacterAnimator first = Swimmer("Dolphin", level, gc, mainCam), second = Swimmer("Dolphin", level, gc, mainCam);
		Host.Frame();
		Assert.Equal("2", level.Target_text.text);
		Assert.Contains("Eat 2 Dolphins", level.ObjectiveText.text);
		// A bitten dolphin is destroyed within 3.6 s, and its reaction sound plays on the level's
		// AudioSource.
		Host.Collide(shark, first.gameObject, "OnCollisionEnter");
		Host.Run(3.6f);
		Assert.True(first == null);
		Assert.Contains(first.ReactionSoundDolphine, Audio(level.gameObject).played);
		Host.Collide(shark, second.gameObject, "OnCollisionEnter");
		// The second bite reaches the target of 2 and hides the main canvas at once.
		Assert.Equal("2", level.Total_Killed.text);
		Assert.False(gc.MainCanves.activeSelf);
		// Victory appears between 2.7 s and 2.9 s after the last bite. LevelComplete loads between
		// 3.3 s and 3.4 s, with LevelEnd saved as complete.
		Host.Run(2.7f);
		Assert.False(gc.FailDialouge.activeSelf);
		Host.Run(0.2f);
		Assert.Contains("Victory", DialogText(gc.FailDialouge));
		Host.Run(0.4f);
		Assert.Equal("", SceneName);
		Host.Run(0.1f);
		Assert.Equal("LevelComplete", SceneName);
		Assert.Equal("complete", PlayerPrefs.GetString("LevelEnd"));
	}

	[Fact]
	public void SharkLevel_FightLevelShowsVictoryAtOnce()
	{
		Build(4);
		Host.Frame();
		// Level 4 counts kills through Killed_Status. The first call leaves the dialog hidden; the
		// second shows Victory at once and hides the joystick.
		level.SendMessage("Killed_Status");
		Assert.False(gc.FailDialouge.activeSelf);
		level.SendMessage("Killed_Status");
		Assert.Contains("Victory", DialogText(gc.FailDialouge));
		Assert.False(gc.JoyStickCam.activeSelf);
	}

	[Fact]
	public void SharkLevel_GameOverLoadsLevelComplete()
	{
		Build(1);
		Host.Frame();
		// PlayerDeath shows at once and the level shark is paused by 1.4 s. The scene is still
		// unloaded at 2.1 s, and by 2.3 s LevelComplete has loaded with LevelEnd saved as
		// GameOver.
		level.GameOver();
		Assert.True(level.PlayerDeath.activeSelf);
		Host.Run(1.4f);
		Assert.True(level.Shark.GetComponent<hoMove>().paused);
		Host.Run(0.7f);
		Assert.Equal("", SceneName);
		Host.Run(0.2f);
		Assert.Equal("GameOver", PlayerPrefs.GetString("LevelEnd"));
		Assert.Equal("LevelComplete", SceneName);
	}

	[Fact]
	public void BittenSwimmer_BitesOnceThenRestoresAt35Seconds()
	{
		Build(2);
		BasicCharacterAnimator b = Swimmer("Swimmer", level, gc, mainCam);
		GameObject swimmer = b.gameObject, rig = shark.transform.parent.gameObject;
		Host.Frame();
		Assert.True(swimmer.GetComponent<Animator>().GetBool("swim"));
		gc.ObjectiveDialogueOk_Button_Click();
		// The second collision still leaves the count at 1; after the first bite the swimmer's tag
		// is Untagged.
		Host.Collide(shark, swimmer, "OnCollisionEnter");
		Host.Collide(shark, swimmer, "OnCollisionEnter");
		Assert.Equal("1", level.Total_Killed.text);
		Assert.False(gc.MainCanves.activeSelf || gc.JoyStickCam.activeSelf || mainCam.activeSelf);
		Assert.True(swimmer.GetComponent<hoMove>().paused);
		// During the bite the shark faces y = 90 and plays PA_SharkBiteClip. The player script,
		// main camera and controls are off, while the rig's Camera and the shark's Swimmer child
		// are on.
		Assert.Equal(90, shark.transform.localEulerAngles.y, 3);
		Assert.True(shark.GetComponent<Animation>().IsPlaying("PA_SharkBiteClip"));
		Assert.False(rig.GetComponent<PlayerScript>().enabled || swimmer.transform.Find("lookAt").gameObject.activeSelf);
		Assert.True(rig.transform.Find("Camera").gameObject.activeSelf && shark.transform.Find("Swimmer").gameObject.activeSelf);
		Assert.Equal(1, PainFades);
		Assert.Equal(1, Handheld.vibrations);
		Assert.Equal(new[] { bite }, Audio(level.gameObject).played);
		Assert.Equal("Untagged", swimmer.tag);
		// The reaction sound follows the bite at 1 s, and a third sound has played by 2.4 s.
		Host.Run(1);
		Assert.Equal(1, PainFades);
		Assert.Equal(new[] { bite, other }, Audio(level.gameObject).played);
		Host.Run(1.4f);
		Assert.Equal(3, Audio(level.gameObject).played.Count);
		// Moves the knob off centre so the end of the bite can be seen to reset it to x 0.
		gc.JoyStickCam.transform.GetChild(0).GetChild(0).localPosition = new Vector3(3, 3, 0);
		// At 3.5 s in total (1 + 1.4 + 1.1) the swimmer is gone, and the shark's angle, the
		// controls and both cameras are back as before the bite.
		Host.Run(1.1f);
		Assert.True(swimmer == null);
		Assert.Equal(0, shark.transform.localEulerAngles.y);
		Assert.True(rig.GetComponent<PlayerScript>().enabled && mainCam.activeSelf && gc.MainCanves.activeSelf && gc.JoyStickCam.activeSelf);
		Assert.False(rig.transform.Find("Camera").gameObject.activeSelf || shark.transform.Find("Swimmer").gameObject.activeSelf);
		Assert.Equal(0, gc.JoyStickCam.transform.GetChild(0).GetChild(0).localPosition.x);
	}

	[Fact]
	public void BoatAttack_DiverDivesAndBoatGoesAt4Seconds()
	{
		Build(3);
		// The boat sits under Boats under the level. Its child 0 is the hull, which the bite
		// hides.
		GameObject boat = Make("Boat", Make("Boats", level.gameObject));
		boat.tag = "targets";
		Make("hull", boat);
		BoatLEvel b = boat.AddComponent<BoatLEvel>();
		b.MainCam = mainCam;
		b.NextAnimation = Make("NextAnimation", null, false);
		b.painFadeObj = gc.painFadeObj;
		b.Shark_ = Make("BoatShark");
		b.Shark_.AddComponent<hoMove>();
		b.Scuba_ = Make("Diver");
		b.Scuba_.AddComponent<Animator>();
		b.Game_Controller = gc.gameObject;
		b.SharkAttackSound = bite;
		b.ScreamSound = other;
		b.SplashSound = new AudioClip("splash", 1);
		Host.Frame();
		gc.ObjectiveDialogueOk_Button_Click();
		Host.Collide(shark, boat, "OnCollisionEnter");
		// Two collisions still count one kill.
		Host.Collide(shark, boat, "OnCollisionEnter");
		Assert.Equal("1", level.Total_Killed.text);
		Assert.True(b.NextAnimation.activeSelf);
		Assert.False(boat.transform.GetChild(0).gameObject.activeSelf || gc.MainCanves.activeSelf || mainCam.activeSelf);
		Assert.False(shark.transform.parent.GetComponent<PlayerScript>().enabled);
		Assert.Equal(1, PainFades);
		// At 0.9 s the diver's SeatDive is set and the splash has followed the bite. At 1.5 s the
		// boat shark is paused, and at 2.5 s the scream is the fourth sound.
		Host.Run(0.9f);
		Assert.True(b.Scuba_.GetComponent<Animator>().GetBool("SeatDive"));
		Assert.Equal(new[] { bite, b.SplashSound }, Audio(level.gameObject).played);
		Host.Run(0.6f);
		Assert.True(b.Shark_.GetComponent<hoMove>().paused);
		Host.Run(1);
		Assert.Equal(other, Audio(level.gameObject).played[3]);
		// At 3.7 s five sounds have played and the boat still exists. At 4.0 s the boat and
		// NextAnimation are destroyed and control is back.
		Host.Run(1.2f);
		Assert.Equal(5, Audio(level.gameObject).played.Count);
		Assert.True(boat != null);
		Host.Run(0.3f);
		Assert.True(boat == null && b.NextAnimation == null);
		Assert.True(mainCam.activeSelf && gc.MainCanves.activeSelf && shark.transform.parent.GetComponent<PlayerScript>().enabled);
	}

	SharkFight FightingShark()
	{
		// The rival sits at (0,0,5) facing y = 30, and the player shark is placed at (0,3,0). Both
		// health bars start at scale 1.
		GameObject target = Make("Rival", level.gameObject);
		target.tag = "targets";
		target.transform.position = new Vector3(0, 0, 5);
		target.transform.localEulerAngles = new Vector3(0, 30, 0);
		target.AddComponent<Animation>();
		target.AddComponent<hoMove>().speed = 0;
		SharkFight f = target.AddComponent<SharkFight>();
		f.PlayerHealthBar = Make("PlayerBar");
		f.SelfHealthBar = Make("SelfBar");
		f.SharkHelp = Make("Help", null, false);
		f.Game_Controller = gc.gameObject;
		f.SharkAttackSound1 = bite;
		f.SharkAttackSound2 = bite;
		f.AngrySound = other;
		shark.transform.position = new Vector3(0, 3, 0);
		return f;
	}

	[Fact]
	public void SharkFight_BitesBothBarsAndSinksWhenBeaten()
	{
		Build(4);
		SharkFight f = FightingShark();
		GameObject target = f.gameObject;
		Host.Frame();
		// The first stay contact shows SharkHelp, pauses the rival, turns it to y = 180 and plays
		// the bite clip.
		Host.Collide(shark, target, "OnCollisionStay");
		Assert.True(f.SharkHelp.activeSelf);
		Assert.True(target.GetComponent<hoMove>().paused);
		Assert.Equal(180, target.transform.localEulerAngles.y, 3);
		Assert.True(target.GetComponent<Animation>().IsPlaying("PA_SharkBiteClip"));
		f.SharkHelp.SetActive(false);
		// The next contact does not show the help again and takes 0.03 off the player bar (1 to
		// 0.97), leaving the rival's bar at 1.
		Host.Collide(shark, target, "OnCollisionStay");
		Assert.False(f.SharkHelp.activeSelf);
		Assert.Equal(0.97f, f.PlayerHealthBar.transform.localScale.x, 3);
		Assert.Equal(1, f.SelfHealthBar.transform.localScale.x);
		// After 1 s, with the controller's bite flag set, the two contacts lower each bar once:
		// the player's by 0.03 to 0.94 and the rival's by 0.1 to 0.9.
		Host.Run(1);
		gc.DecreaseSharkHealthBool(true);
		Host.Collide(shark, target, "OnCollisionStay");
		Host.Collide(shark, target, "OnCollisionStay");
		Assert.Equal(0.94f, f.PlayerHealthBar.transform.localScale.x, 3);
		Assert.Equal(0.9f, f.SelfHealthBar.transform.localScale.x, 3);
		// Leaving contact unpauses the rival and plays PA_SharkSwimClip again, with its angle
		// still at y = 180.
		Host.Collide(shark, target, "OnCollisionExit");
		Assert.False(target.GetComponent<hoMove>().paused);
		Assert.True(target.GetComponent<Animation>().IsPlaying("PA_SharkSwimClip"));
		Assert.Equal(new Vector3(0, 180, 0).ToString(), target.transform.localEulerAngles.ToString());
		// With the rival bar at 0.05, the next bite of 0.1 beats it: one kill is counted, one
		// PainFade appears and the rival sinks below y 0. It is destroyed between 0.2 s and 0.24
		// s.
		f.SelfHealthBar.transform.localScale = new Vector3(0.05f, 1, 1);
		GameController_Basic.DecreaseHealths = true;
		Host.Collide(shark, target, "OnCollisionStay");
		Host.Collide(shark, target, "OnCollisionStay");
		Assert.Equal("1", level.Total_Killed.text);
		Assert.Equal(1, PainFades);
		Assert.True(target.transform.position.y < 0);
		Host.Run(0.2f);
		Assert.True(target != null);
		Host.Run(0.04f);
		Assert.True(target == null);
	}

	[Fact]
	public void SharkFight_FailsTheLevelWhenThePlayerBarRunsOut()
	{
		Build(4);
		SharkFight f = FightingShark();
		// With the player bar at 0.05, two stay contacts are enough to fail the level.
		f.PlayerHealthBar.transform.localScale = new Vector3(0.05f, 1, 1);
		Host.Frame();
		Host.Collide(shark, f.gameObject, "OnCollisionStay");
		Host.Collide(shark, f.gameObject, "OnCollisionStay");
		Assert.True(gc.FailDialouge.activeSelf);
		// The angry sound is the only sound played, and by 2.1 s LevelComplete has loaded with
		// GameOver saved.
		Assert.Equal(new[] { other }, Audio(level.gameObject).played);
		Host.Run(2.1f);
		Assert.Equal("GameOver", PlayerPrefs.GetString("LevelEnd"));
		Assert.Equal("LevelComplete", SceneName);
	}

	[Fact]
	public void SharkController_FirstEntryShowsIntroThenTutorialThenObjectives()
	{
		Build(1);
		// DeleteAll clears the flags Build wrote, so this run counts as a first entry.
		PlayerPrefs.DeleteAll();
		Host.Frame();
		Assert.False(gc.Toturial_shark.activeSelf);
		// The intro is shown until 3.0 s, then gives way to the tutorial. Cancelling the tutorial
		// opens the objectives, whose audio is playing 1.1 s later.
		Host.Run(2.9f);
		Assert.True(gc.AnimationShark.activeSelf);
		Host.Run(0.1f);
		Assert.False(gc.AnimationShark.activeSelf);
		Assert.True(gc.Toturial_shark.activeSelf);
		gc.TutorialCancel_Button_Click();
		Assert.True(gc.ObjectiveDialouge.activeSelf && gc.Objectives.activeSelf);
		Host.Run(1.1f);
		Assert.True(Audio(gc.ObjectiveDialouge).isPlaying);
		// Pressing OK shows the shark items, the attack button and the general canvas, and hides
		// the intro camera and the dialog.
		gc.ObjectiveDialogueOk_Button_Click();
		Assert.True(gc.SharkItems[0].activeSelf && gc.SharkAttackBtn.activeSelf && gc.GeneralCanves.activeSelf);
		Assert.False(gc.InitialCams[0].activeSelf || gc.ObjectiveDialouge.activeSelf);
	}

	[Fact]
	public void SharkController_LaterEntrySkipsIntroAndTutorial()
	{
		Build(1);
		Host.Frame();
		Assert.False(gc.AnimationShark.activeSelf || gc.Toturial_shark.activeSelf);
		Assert.True(gc.ObjectiveDialouge.activeSelf);
		// The objective clip is playing at 1 s and is no longer playing at 8 s.
		Host.Run(1);
		Assert.True(Audio(gc.ObjectiveDialouge).isPlaying);
		Host.Run(7);
		Assert.False(Audio(gc.ObjectiveDialouge).isPlaying);
	}

	[Fact]
	public void SharkController_PauseControlsAndBite()
	{
		Build(1);
		PlayerScript player = shark.GetComponentInParent<PlayerScript>();
		Host.Frame();
		// Pause disables the player script and the Timer and sets timeScale to 0. Resume restores
		// all three.
		gc.PauseBtn();
		Assert.False(player.enabled || gc.Timeee.GetComponent<Timer>().enabled);
		Assert.Equal(0, Time.timeScale);
		gc.ResumeBtn();
		Assert.True(player.enabled && gc.Timeee.GetComponent<Timer>().enabled);
		Assert.Equal(1, Time.timeScale);
		// A bite switches the player off and plays the bite clip. A call at 0.7 s leaves the
		// cleared static flag false, so no new bite is taken yet. By 0.8 s the player is back on
		// and the next call sets the flag again.
		gc.DecreaseSharkHealthBool(true);
		GameController_Basic.DecreaseHealths = false;
		Assert.False(player.enabled);
		Assert.True(shark.GetComponent<Animation>().IsPlaying("PA_SharkBiteClip"));
		Host.Run(0.7f);
		gc.DecreaseSharkHealthBool(true);
		Assert.False(GameController_Basic.DecreaseHealths);
		Host.Run(0.1f);
		Assert.True(player.enabled);
		gc.DecreaseSharkHealthBool(true);
		Assert.True(GameController_Basic.DecreaseHealths);
		// Adds one PainFade.
		gc.InstantiateBlood();
		Assert.Equal(1, PainFades);
		gc.RestartBtn();
		Assert.Equal("SharkGamePlay", SceneName);
		gc.HomeBtn();
		Assert.Equal("Home", SceneName);
	}

	[Fact]
	public void SharkController_LevelEndsSaveAndLoadLevelComplete()
	{
		Build(1);
		Host.Frame();
		gc.LevelCompleteMsg();
		Assert.Contains("Victory", DialogText(gc.FailDialouge));
		// LevelCompleted saves complete and loads LevelComplete within 2 s. A second Build then
		// sets up a fresh scene for the failure path.
		gc.LevelCompleted();
		Host.Run(2);
		Assert.Equal("complete", PlayerPrefs.GetString("LevelEnd"));
		Assert.Equal("LevelComplete", SceneName);
		Build(1);
		Host.Frame();
		// LevelFailed hides the general canvas at once and saves GameOver within 2 s.
		gc.LevelFailed();
		Assert.False(gc.GeneralCanves.activeSelf);
		Host.Run(2);
		Assert.Equal("GameOver", PlayerPrefs.GetString("LevelEnd"));
	}

	[Fact]
	public void SharkCollider_SandWhileTouchingSand()
	{
		// Sand_ is static and follows contact with the object named Sand built here. Stay sets it,
		// exit clears it, and contact with Rock leaves it false.
		GameObject body = Make("body"), sand = Make("Sand"), rock = Make("Rock");
		body.AddComponent<SharkCollider>();
		Host.Collide(body, rock, "OnCollisionStay");
		Assert.False(SharkCollider.Sand_);
		Host.Collide(body, sand, "OnCollisionStay");
		Assert.True(SharkCollider.Sand_);
		Host.Collide(body, sand, "OnCollisionExit");
		Assert.False(SharkCollider.Sand_);
	}
}
