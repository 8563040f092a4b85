/*
 * Drives the menu and transition scripts around play: gun selection, the intro, the results
 * screen, the purchase handler and small scene scripts. Each test builds a component on fresh
 * objects, calls its button methods or advances Host time, and then checks active flags,
 * PlayerPrefs, the active scene name and what AdNetwork recorded. GunSelection, Intro and Results
 * set up the fields their scripts read; Results fills every public GameObject field by reflection.
 * Timed behaviour is checked by running just under a threshold and then just past it.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// The screens around play: gun selection, the intro, the results, the purchase, and small scene scripts.
public class ScreenTests : Scene
{
	CarSelectionScript GunSelection()
	{
		// Only the first camera and the first image start active, matching a selection at index 0.
		CarSelectionScript s = Make("Selection").AddComponent<CarSelectionScript>();
		s.clickSound = bite;
		s.CarSelectionCamra = new[] { Make("Pistol"), Make("Rifle", null, false), Make("Shotgun", null, false) };
		s.GunImages = new[] { Make("i0"), Make("i1", null, false), Make("i2", null, false) };
		s.Loading_image = Make("Loading", null, false);
		s.guns = Make("Guns");
		return s;
	}

	[Fact]
	public void GunSelection_NextThenPlaySavesTheShownGun()
	{
		CarSelectionScript s = GunSelection();
		GameObject cam = MainCamera();
		Host.Frame();
		s.Next_SwitchCar();
		Assert.True(s.CarSelectionCamra[1].activeSelf && s.GunImages[1].activeSelf);
		Assert.False(s.CarSelectionCamra[0].activeSelf || s.GunImages[0].activeSelf);
		// One Next moves the selection from index 0 to 1 and plays the click once on the main
		// camera.
		Assert.Equal(new[] { bite }, Audio(cam).played);
		s.Play_Btn_Selection();
		// Play stores "Rifle", the name of the camera object shown after one Next.
		Assert.Equal("Rifle", PlayerPrefs.GetString("SelectedCArs"));
		Assert.True(s.Loading_image.activeSelf);
		Assert.False(s.guns.activeSelf);
		// Play shows the ad between 0.4 s and 0.5 s, and by then LevelSelection_fps is loaded.
		Host.Run(0.4f);
		Assert.Null(AdNetwork.lastShown);
		Host.Run(0.1f);
		Assert.NotNull(AdNetwork.lastShown);
		Assert.Equal("LevelSelection_fps", SceneName);
	}

	[Fact]
	public void GunSelection_WrapsForwardStopsBackwardAndOpensModes()
	{
		CarSelectionScript s = GunSelection();
		MainCamera();
		// Previous at index 0 does not wrap, so the first gun stays shown.
		s.Previous_SwitchCar();
		Assert.True(s.CarSelectionCamra[0].activeSelf);
		// Three Nexts go 0 to 1 to 2 to 0, so the list wraps forward.
		for (int i = 0; i < 3; i++) s.Next_SwitchCar();
		Assert.True(s.CarSelectionCamra[0].activeSelf && s.GunImages[0].activeSelf);
		Assert.False(s.CarSelectionCamra[2].activeSelf || s.GunImages[2].activeSelf);
		s.Next_SwitchCar();
		s.Previous_SwitchCar();
		Assert.True(s.CarSelectionCamra[0].activeSelf);
		Assert.False(s.CarSelectionCamra[1].activeSelf);
		s.Goes_Free_Mode();
		Assert.Equal("FreeMode", SceneName);
		s.Goes_Career_Mode();
		Assert.Equal("SceneChooseScreen", SceneName);
	}

	timeScale Intro(string mode)
	{
		PlayerPrefs.SetString("Mode", mode);
		timeScale t = Make("Intro").AddComponent<timeScale>();
		t.PArt1 = Make("Part1");
		t.Part2 = Make("Part2", null, false);
		t.SkipBtn = Make("Skip");
		t.Loading = Make("Loading", null, false);
		return t;
	}

	[Fact]
	public void Intro_SwitchesPartsAt5AndLoadsAt10()
	{
		timeScale t = Intro("scuba");
		// With timeScale at 0, the test still expects the part switch at 5 s and the load at 10 s.
		Time.timeScale = 0;
		Host.Frame();
		Host.Run(4.9f);
		Assert.True(t.PArt1.activeSelf);
		Host.Run(0.1f);
		Assert.False(t.PArt1.activeSelf);
		Assert.True(t.Part2.activeSelf);
		Host.Run(4.9f);
		// An empty name means no scene has loaded yet in this fresh world.
		Assert.Equal("", SceneName);
		Host.Run(0.1f);
		Assert.True(t.Loading.activeSelf);
		Assert.False(t.SkipBtn.activeSelf);
		Assert.Equal("GamePlay", SceneName);
	}

	[Fact]
	public void Intro_SkipLoadsTheModesSceneAtOnce()
	{
		timeScale t = Intro("shark");
		// Skip hides both parts at once and loads the scene for mode "shark" without waiting.
		t.Skip();
		Assert.False(t.PArt1.activeSelf || t.Part2.activeSelf);
		Assert.Equal("SharkGamePlay", SceneName);
	}

	LevelCompleteScript Results(string mode, string end)
	{
		PlayerPrefs.SetString("Mode", mode);
		PlayerPrefs.SetString("LevelEnd", end);
		MainCamera();
		LevelCompleteScript r = Make("Results").AddComponent<LevelCompleteScript>();
		// Gives each public GameObject field its own inactive object named after that field, so
		// whatever the script switches on shows up in activeSelf.
		foreach (var f in typeof(LevelCompleteScript).GetFields()) if (f.FieldType == typeof(GameObject)) f.SetValue(r, Make(f.Name, null, false));
		return r;
	}

	[Fact]
	public void Results_CompletionUnlocksNextLevelAndRatesOnce()
	{
		// The level played (3) equals the highest unlocked (3), so completing it raises the unlock
		// count to 4.
		PlayerPrefs.SetInt("Level_shark", 3);
		PlayerPrefs.SetInt("unlocking_no_pref_shark", 3);
		LevelCompleteScript r = Results("shark", "complete");
		Host.Frame();
		Assert.True(r.CompleteText.activeSelf && r.NextButton.activeSelf && r.RateDialog.activeSelf);
		Assert.False(r.overText.activeSelf || r.dialogue.activeSelf);
		Assert.Equal(4, PlayerPrefs.GetInt("unlocking_no_pref_shark"));
		// Yes opens the rate-us link and shows the dialogue object.
		r.RateDialogYesButton_YesButton_OnClickListener();
		Assert.Equal(AdNetwork.rateUsLink(), Application.openedURL);
		Assert.True(r.dialogue.activeSelf);
		r.NextButton_OnClickListener();
		Assert.Equal("GunSelection", SceneName);
		Assert.Equal("Chartboost interstitial", AdNetwork.lastShown);
		Host.Frame();
		// The second results screen in the same test skips the rate dialog and shows the dialogue,
		// so the answer given above carries over.
		r = Results("shark", "complete");
		Host.Frame();
		Assert.False(r.RateDialog.activeSelf);
		Assert.True(r.dialogue.activeSelf);
	}

	[Fact]
	public void Results_GameOverShowsOverAndTimesUpWithoutNext()
	{
		// With timeUp set to 1, a game over shows TimesUptext beside overText, and the unlock
		// count stays at 2.
		PlayerPrefs.SetInt("timeUp", 1);
		PlayerPrefs.SetInt("Level_scuba", 2);
		PlayerPrefs.SetInt("unlocking_no_pref_scuba", 2);
		LevelCompleteScript r = Results("scuba", "GameOver");
		Host.Frame();
		Assert.True(r.overText.activeSelf && r.TimesUptext.activeSelf);
		Assert.False(r.CompleteText.activeSelf || r.NextButton.activeSelf);
		Assert.Equal(2, PlayerPrefs.GetInt("unlocking_no_pref_scuba"));
		r.RateDialogNoButton_NoButton_OnClickListener();
		Assert.False(r.RateDialog.activeSelf);
		r.RefreshButton_OnClickListener();
		Assert.Equal("GamePlay", SceneName);
		r.homeButton_OnClickListener();
		Assert.Equal("Home", SceneName);
		r.PopUpButton();
		Assert.Equal(AdNetwork.rateUsLink(), Application.openedURL);
	}

	[Fact]
	public void Results_UnlockMovesOnlyFromTheHighestLevelAndStopsAt10()
	{
		// Level 2 is below the highest unlocked (5), so the count stays at 5. At level 10 with 10
		// unlocked it also stays, capped at 10.
		PlayerPrefs.SetInt("Level_fps", 2);
		PlayerPrefs.SetInt("unlocking_no_pref_fps", 5);
		Results("sharkHunting", "complete");
		Host.Frame();
		Assert.Equal(5, PlayerPrefs.GetInt("unlocking_no_pref_fps"));
		PlayerPrefs.SetInt("Level_fps", 10);
		PlayerPrefs.SetInt("unlocking_no_pref_fps", 10);
		Results("sharkHunting", "complete");
		Host.Frame();
		Assert.Equal(10, PlayerPrefs.GetInt("unlocking_no_pref_fps"));
	}

	[Fact]
	public void RemoveAds_OnlyItsProductStopsInterstitials()
	{
		PurchaseResults p = Make("Store").AddComponent<PurchaseResults>();
		// Fulfill ignores null and other product ids. Only the removeads id writes removeAds as 1
		// and hides the banner, after which an interstitial call records nothing.
		p.Fulfill(null);
		p.Fulfill(new Product("com.alligator.coins"));
		Assert.Equal(0, PlayerPrefs.GetInt("removeAds"));
		Assert.False(AdNetwork.bannerHidden);
		p.Fulfill(new Product("com.alligator.removeads"));
		Assert.Equal(1, PlayerPrefs.GetInt("removeAds"));
		Assert.True(AdNetwork.bannerHidden);
		AdNetwork.Show_Interstitials_Iron_nd_AdMob();
		Assert.Null(AdNetwork.lastShown);
	}

	[Fact]
	public void AnimatorSetup_SetsSwimOrOnGround()
	{
		GameObject a = Make("a"), b = Make("b");
		a.AddComponent<Animator>();
		b.AddComponent<Animator>();
		// IsSwim on AnimatorPLay sets swim and clears OnGround. Swimmer_Animation sets OnGround.
		a.AddComponent<AnimatorPLay>().IsSwim = true;
		b.AddComponent<Swimmer_Animation>();
		Host.Frame();
		Assert.True(a.GetComponent<Animator>().GetBool("swim"));
		Assert.False(a.GetComponent<Animator>().GetBool("OnGround"));
		Assert.True(b.GetComponent<Animator>().GetBool("OnGround"));
	}

	[Fact]
	public void SceneStart_RestoresTimeAndReplaysAtMostOnceASecond()
	{
		// AnimationScene's first frame brings timeScale back from 0 to 1.
		Time.timeScale = 0;
		Make("Scene").AddComponent<AnimationScene>();
		Host.Frame();
		Assert.Equal(1, Time.timeScale);
		GameObject music = Make("Music");
		// The 0.3 s theme plays once on start. There is no replay at 0.9 s but a second play by
		// 1.1 s, so replays come at least a second apart even though the clip is shorter.
		Audio(music).clip = new AudioClip("theme", 0.3f);
		music.AddComponent<FirstAnimation>();
		Host.Frame();
		Assert.Single(Audio(music).played);
		Host.Run(0.9f);
		Assert.Single(Audio(music).played);
		Host.Run(0.2f);
		Assert.Equal(2, Audio(music).played.Count);
	}

	[Fact]
	public void Wander_StepsOnceHorizontallyWithinSpeed()
	{
		GameObject fish = Make("Fish");
		// Speed 10 over a 0.1 s frame bounds the step by 10 × 0.1 = 1 unit; it must be above zero
		// and stay on y = 0. The second frame leaves the position unchanged, so the move happens
		// only once.
		fish.AddComponent<RandomMove>().speed = 10;
		Host.Frame(0.1f);
		Vector3 p = fish.transform.position;
		Assert.Equal(0, p.y);
		Assert.InRange(p.magnitude, 0.0001f, 1);
		Host.Frame(0.1f);
		Assert.Equal(p.ToString(), fish.transform.position.ToString());
	}
}
