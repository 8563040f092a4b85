/*
 * Gives every test the same starting point and the object trees the game's components look up. The
 * constructor resets Host and clears the static records on AdNetwork, Application and Handheld, so
 * each test begins on an emptied world. The static builders then assemble scene objects in a fixed
 * order: SharkController takes the shark that SharkPlayer returns, SharkLevel reuses that
 * controller's canvases, and Swimmer needs the level, the controller and the main camera. Helpers
 * such as Audio, DialogText, SceneName and PainFades read results back for assertions.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Xunit;

// The engine is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds its scene's objects as a scene holds them, on an emptied world.
public abstract class Scene
{
	/// <summary>
	/// Two separate one-second clips, so assertions on a played list can tell a bite from a
	/// reaction sound and check their order.
	/// </summary>
	protected readonly AudioClip bite = new AudioClip("bite", 1), other = new AudioClip("other", 1);

	/// <summary>
	/// xUnit builds a new instance for each test, so this reset runs before every test. Without it,
	/// the ad, URL or vibration count from one test would still be there in the next.
	/// </summary>
	protected Scene()
	{
		Host.Reset();
		AdNetwork.lastShown = null;
		AdNetwork.bannerHidden = false;
		Application.openedURL = null;
		Handheld.vibrations = 0;
	}

	/// <summary>
	/// Sets the parent before the active flag. Tests read activeSelf, which reflects only the flag
	/// passed here and not whether a parent is active.
	/// </summary>
	protected static GameObject Make(string name = "go", GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	protected static Text MakeText(GameObject parent = null) { return Make("text", parent).AddComponent<Text>(); }
	protected static string SceneName { get { return SceneManager.GetActiveScene().name; } }
	/// <summary>
	/// Unity's FindObjectsOfType skips inactive objects. The prefab's own PainFade sits under an
	/// inactive holder, so it is not counted, and one bite that spawns a copy reads 1.
	/// </summary>
	protected static int PainFades { get { return Object.FindObjectsOfType<PainFade>().Length; } }
	/// <summary>
	/// Returns the existing AudioSource or adds one, so a test can read what an object played even
	/// when setup gave it no source.
	/// </summary>
	protected static AudioSource Audio(GameObject go) { return go.GetComponent<AudioSource>() ?? go.AddComponent<AudioSource>(); }

	// Kept under an inactive holder, as a prefab is outside the scene.
	protected static GameObject PainFadePrefab()
	{
		GameObject prefab = Make("PainFade", Make("prefabs", null, false));
		prefab.AddComponent<PainFade>();
		return prefab;
	}

	// A dialog whose message text is child 1 of child 0, as the controllers expect.
	protected static GameObject Dialog(bool active = false)
	{
		GameObject dialog = Make("dialog", null, active);
		GameObject panel = Make("panel", dialog);
		// The title is made first, so the Text from MakeText lands at index 1 of the panel.
		Make("title", panel);
		MakeText(panel);
		Make("extra", dialog);
		return dialog;
	}
	protected static string DialogText(GameObject dialog) { return dialog.transform.GetChild(0).GetChild(1).GetComponent<Text>().text; }

	protected static GameObject MainCamera()
	{
		GameObject cam = Make("Main Camera");
		// GunSelection_NextThenPlaySavesTheShownGun expects the click sound on this camera's
		// AudioSource.
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>();
		return cam;
	}

	// The shark player: PlayerScript on the rig, a "Camera" beside the shark.
	protected static GameObject SharkPlayer()
	{
		// Returns the shark, not the rig. Tests reach PlayerScript through shark.transform.parent
		// or GetComponentInParent.
		GameObject rig = Make("rig");
		rig.AddComponent<PlayerScript>();
		GameObject shark = Make("Shark", rig);
		shark.tag = "sharkPlayer";
		shark.AddComponent<Animation>();
		// Starts inactive. BittenSwimmer expects it switched on during a bite and off again once
		// the bite ends.
		Make("Camera", rig, false);
		return shark;
	}

	/// <summary>
	/// Most fields get fresh inactive objects, so a test can see which ones the controller switches
	/// on. The objective dialog's ten-second clip lets
	/// SharkController_LaterEntrySkipsIntroAndTutorial check that it is playing at 1 s and stopped
	/// by 8 s.
	/// </summary>
	protected static GameController_Basic SharkController(GameObject sharkPlayer)
	{
		GameController_Basic gc = Make("GameController").AddComponent<GameController_Basic>();
		gc.gameObject.AddComponent<AudioSource>();
		gc.MainCanves = Make("MainCanvas", null, false);
		gc.GeneralCanves = Make("GeneralCanvas", null, false);
		gc.PauseDialogue = Make("Pause", null, false);
		gc.ObjectiveDialouge = Dialog();
		gc.ObjectiveDialouge.AddComponent<AudioSource>().clip = new AudioClip("objectives", 10);
		gc.FailDialouge = Dialog();
		gc.JoyStickCam = Make("JoyStick");
		// The knob is child 0 of child 0 of JoyStickCam. BittenSwimmer moves it off centre and
		// expects it back at x 0.
		Make("knob", Make("pad", gc.JoyStickCam));
		gc.Timeee = Make("Timer");
		gc.Timeee.AddComponent<Text>();
		gc.Timeee.AddComponent<Timer>();
		gc.Toturial_shark = Make("Tutorial", null, false);
		gc.Objectives = Make("Objectives", null, false);
		gc.AnimationShark = Make("Intro", null, false);
		gc.SharkItems = new[] { Make("items", null, false) };
		gc.InitialCams = new[] { Make("introCam") };
		gc.SharkAttackBtn = Make("attack", null, false);
		gc.SharkPlayer = sharkPlayer;
		// This same prefab is later handed to swimmers and boats through gc.painFadeObj.
		gc.painFadeObj = PainFadePrefab();
		return gc;
	}

	protected static SharkSimLevelManager SharkLevel(GameController_Basic gc)
	{
		SharkSimLevelManager level = Make("Level").AddComponent<SharkSimLevelManager>();
		level.gameObject.AddComponent<AudioSource>();
		level.Total_Killed = MakeText();
		level.Target_text = MakeText();
		level.ObjectiveText = MakeText();
		// Level and controller share the same canvas objects, so either one's toggles show in the
		// other's assertions.
		level.MainCanvas = gc.MainCanves;
		level.GeneralCanvas = gc.GeneralCanves;
		level.PlayerDeath = Make("PlayerDeath", null, false);
		level.Shark = Make("LevelShark");
		level.Shark.AddComponent<hoMove>();
		level.Game_Controller = gc.gameObject;
		return level;
	}

	// A swimmer under the level, with the child of its name on the shark.
	protected BasicCharacterAnimator Swimmer(string name, SharkSimLevelManager level, GameController_Basic gc, GameObject mainCam)
	{
		GameObject swimmer = Make(name, level.gameObject);
		swimmer.tag = "targets";
		Make("lookAt", swimmer);
		swimmer.transform.position = new Vector3(5, 0, 0);
		// Dolphins get no Animator, so only non-dolphin swimmers have their swim flag checked.
		if (name != "Dolphin") swimmer.AddComponent<Animator>();
		// A speed of 0 keeps the swimmer at (5,0,0) for the whole test.
		swimmer.AddComponent<hoMove>().speed = 0;
		// The shark gets one inactive child per swimmer name, made only once when two swimmers
		// share a name. BittenSwimmer expects that child shown during the bite.
		if (gc.SharkPlayer.transform.Find(name) == null) Make(name, gc.SharkPlayer, false);
		BasicCharacterAnimator b = swimmer.AddComponent<BasicCharacterAnimator>();
		b.IsSwim = true;
		b.MainCam = mainCam;
		b.Game_Controller = gc.gameObject;
		b.painFadeObj = gc.painFadeObj;
		b.SharkAttackSound = bite;
		b.ReactionSound = other;
		b.ReactionSoundDolphine = new AudioClip("dolphin", 1);
		return b;
	}
}
