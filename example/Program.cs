// The start: a console host that plays the engine's and the scene files' part. It fills the build list,
// builds each scene's objects as the scene would wire them, and plays from the start menu to the
// level-completed screen, printing what the player would see.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
	/// <summary>
	/// Build sets these when Level1 and 7_LevelCompleted load, and Main reads them afterwards; each
	/// stays null until its scene has been built.
	/// </summary>
	static GameObject ball, key, goal;
	static Text title;
	static LevelCompletedController completed;

	/// <summary>
	/// Main drives the game one step at a time: it acts, then runs frames until the next scene is
	/// active, and only then reads the fields that scene's Build filled.
	/// </summary>
	static void Main ()
	{
		// Index 0 stays null so that LevelN sits at build index N; indexes 31 to 36 take the named
		// scenes and 37 the loading scene, 38 entries in all.
		Engine.Scenes = new string[38];
		for (int level = 1; level <= 30; level++)
			Engine.Scenes [level] = "Level" + level;
		string[] named = { "2_StartMenu", "3_LevelSelect", "4_GameOver", "5_CoinShop", "6_PlayerSelection", "7_LevelCompleted" };
		named.CopyTo (Engine.Scenes, 31);
		Engine.Scenes [37] = "LoadingScene";
		// Subscribed before the first load so that the start menu is built as well; after this,
		// Build runs on every scene load.
		SceneManager.sceneLoaded += Build;

		SceneManager.LoadScene ("2_StartMenu");
		Engine.Frame ();
		Console.WriteLine ("Click Play");
		// The click is given as fractions of Screen.width and Screen.height, so it lands on the
		// same part of the screen at any size.
		Engine.Click (new Vector3 (0.58f * Screen.width, 0.45f * Screen.height, 0));
		FramesUntil ("3_LevelSelect");
		// MenuTests shows that a tap made right after the level select opens is ignored and that
		// one made 25 frames later goes through; 30 frames clear that wait.
		Engine.Frame (30);
		Console.WriteLine ("Tap level 1");
		// BuildLevelSelect puts level 1 (i = 0) at x 300 + 0 = 300 and y 700 - 0 = 700, at a 200
		// by 200 scale, so this tap lands on it.
		Engine.Click (new Vector3 (300, 700, 0));
		FramesUntil ("Level1");
		Engine.Frame ();
		Console.WriteLine ("Level title: " + title.text);
		Console.WriteLine ("Roll right with the arrow key");
		Input.SetAxis ("Horizontal", 1);
		// Runs until the level hands over to another scene; frame only paces the position printout
		// to every tenth frame.
		for (int frame = 1; SceneManager.GetActiveScene ().name == "Level1"; frame++) {
			Engine.Frame ();
			if (frame % 10 == 0 && ball.activeSelf)
				Console.WriteLine ("Ball at " + ball.transform.position);
			// Contact is judged by x alone: the key sits at x 6 and is touched once the ball's x
			// reaches it, for as long as the key stays active.
			if (key.activeSelf && ball.transform.position.x >= key.transform.position.x) {
				Console.WriteLine ("The ball touches the key");
				Engine.Touch (ball, key);
			}
			// The goal sits at x 15; FlowTests expects the ball to go inactive when it touches the
			// goal, and that stops these touches.
			if (ball.activeSelf && ball.transform.position.x >= goal.transform.position.x) {
				Console.WriteLine ("The ball reaches the goal");
				Engine.Touch (ball, goal);
			}
		}
		// One more frame after the switch lets the completed screen fill its texts before they are
		// printed, as FlowTests.Completed also does.
		Engine.Frame ();
		Console.WriteLine (completed.levelName.text);
		Console.WriteLine ("Time: " + completed.currentTime.text + ", best time: " + completed.bestTime.text);
		Console.WriteLine ("Coins: " + completed.coinCount.text + ", total coins: " + completed.totalCoins.text);
		Console.WriteLine ("Stars lit: " + Array.FindAll (completed.stars, star => star.gameObject.activeSelf).Length + " of " + completed.stars.Length);
	}

	/// <summary>
	/// Loops forever if the named scene never becomes active.
	/// </summary>
	static void FramesUntil (string sceneName)
	{
		while (SceneManager.GetActiveScene ().name != sceneName)
			Engine.Frame ();
	}

	/// <summary>
	/// Unlike GameTest.Make, this adds a Collider only when asked and takes no z, so callers that
	/// need depth set the position afterwards.
	/// </summary>
	static GameObject Make (string name, float x = 0, float y = 0, string tag = "Untagged", bool collider = false)
	{
		GameObject o = new GameObject (name) { tag = tag };
		o.transform.position = new Vector3 (x, y, 0);
		if (collider)
			o.AddComponent<Collider> ();
		return o;
	}

	static Text MakeText (string name)
	{
		return Make (name).AddComponent<Text> ();
	}

	/// <summary>
	/// BuildLevel uses this for the pause menu and for the goal ball and its particle.
	/// </summary>
	static GameObject Hidden (string name)
	{
		GameObject o = Make (name);
		o.SetActive (false);
		return o;
	}

	/// <summary>What the scene files would hold, wired as they wire it.</summary>
	static void Build (Scene scene, LoadSceneMode mode)
	{
		// Scenes the switch does not name, such as 4_GameOver, are only announced and get no
		// objects; the LoadingScene label must match the name Main puts at index 37.
		Console.WriteLine ("Scene opened: " + scene.name);
		switch (scene.name) {
		case "2_StartMenu":
			MenuController menu = Make ("Menu").AddComponent<MenuController> ();
			menu.menuScreen = Make ("MenuScreen").AddComponent<GUITexture> ();
			break;
		case "LoadingScene":
			LoadingScreenManager loading = Make ("Loading").AddComponent<LoadingScreenManager> ();
			loading.loadingText = loading.gameObject.AddComponent<Text> ();
			loading.audioListener = loading.gameObject.AddComponent<AudioListener> ();
			break;
		case "3_LevelSelect":
			GameObject mainCamera = Make ("Main Camera", 0, 0, "MainCamera");
			// Make takes no z, so the camera is moved back to z -10 here.
			mainCamera.transform.position = new Vector3 (0, 0, -10);
			mainCamera.AddComponent<Camera> ();
			BuildLevelSelect ();
			break;
		case "Level1":
			BuildLevel ();
			break;
		case "7_LevelCompleted":
			completed = Make ("LevelCompleted").AddComponent<LevelCompletedController> ();
			completed.stars = new Image[3];
			for (int i = 0; i < 3; i++)
				completed.stars [i] = Make ("Star" + i).AddComponent<Image> ();
			completed.levelName = MakeText ("LevelName");
			completed.currentTime = MakeText ("CurrentTime");
			completed.bestTime = MakeText ("BestTime");
			completed.coinCount = MakeText ("Coins");
			completed.totalCoins = MakeText ("TotalCoins");
			completed.freeCoinText = MakeText ("FreeCoins");
			completed.congratsBox = Make ("CongratsBox");
			break;
		}
	}

	static void BuildLevelSelect ()
	{
		LevelSelectSlider slider = Make ("Slider").AddComponent<LevelSelectSlider> ();
		slider.levelBoards = new[] { Make ("Board1"), Make ("Board2"), Make ("Board3") };
		slider.leftArrow = Make ("LeftArrow", 100, 500, collider: true);
		slider.rightArrow = Make ("RightArrow", 1800, 500, collider: true);
		slider.leftArrow.transform.localScale = slider.rightArrow.transform.localScale = new Vector3 (100, 100, 1);
		slider.confirmationBox = Make ("ConfirmationBox");
		slider.levelLockPanel = Make ("LevelLockPanel");
		slider.totalStarText = MakeText ("TotalStars");
		slider.starsByLevelBoard = MakeText ("BoardStars");
		slider.unlockCoinText = MakeText ("UnlockCoins");

		LevelSelectController levels = Make ("LevelSelect").AddComponent<LevelSelectController> ();
		levels.totalCoins = MakeText ("TotalCoins");
		// Both scripts share the slider's lock panel object.
		levels.levelLockPanle = slider.levelLockPanel;
		levels.starArray = new GameObject[30];
		levels.levelNumberArray = new GameObject[30];
		levels.levelLocks = new GameObject[30];
		for (int i = 0; i < 30; i++) {
			// Each board shows its ten levels in two rows of five.
			levels.levelNumberArray [i] = Make ((i + 1).ToString (), 300 + 300 * (i % 5), 700 - 300 * (i % 10 / 5), collider: true);
			levels.levelNumberArray [i].transform.localScale = new Vector3 (200, 200, 1);
			levels.starArray [i] = Make ("Stars" + (i + 1));
			// The Renderer gives the level select a material to put a star texture on, which
			// MenuTests checks.
			levels.starArray [i].AddComponent<Renderer> ();
			levels.levelLocks [i] = Make ("Lock" + (i + 1));
		}
	}

	static void BuildLevel ()
	{
		ball = Make ("Ball", 0, 0.5f, "Player", true);
		ball.AddComponent<Rigidbody> ();
		ball.AddComponent<Renderer> ();
		PlayerController player = ball.AddComponent<PlayerController> ();
		player.playerShadow = Make ("Shadow");
		player.extraChancePopup = Make ("ExtraChancePopup");
		player.bloodParticle = Make ("Blood");
		player.pauseButton = Make ("PauseButton");

		// The pause menu starts hidden, and it and the pause button's LevelLoaderScript point at
		// each other; MenuTests' pause test relies on this when resume brings the button back.
		GameObject pauseMenu = Hidden ("PauseMenu");
		pauseMenu.AddComponent<PauseMenuController> ().levelLoader = player.pauseButton;
		player.pauseButton.AddComponent<LevelLoaderScript> ().pause = pauseMenu;

		Make ("LevelController").AddComponent<CustomController> ();
		title = Make ("LevelTitle").AddComponent<Text> ();
		title.gameObject.AddComponent<LevelStartUIButtonController> ();

		key = Make ("Key", 6, 0.5f, "Key", true);
		key.AddComponent<KeyRotator> ().keyParticle = Make ("KeyParticle");
		goal = Make ("Goal", 15, 0.5f, "Goal", true);
		// The goal's hidden ball starts on the goal; FlowTests expects it to show its particle and
		// rise above y 0.1 once the goal is reached.
		GameObject jumper = Hidden ("GoalBall");
		jumper.transform.position = goal.transform.position;
		jumper.AddComponent<PlayerJumper> ().particle = Hidden ("GoalParticle");
		GoalController goalController = goal.AddComponent<GoalController> ();
		goalController.player = jumper;
		// Shared with the player so that the goal can hide the ball's shadow, as FlowTests
		// expects.
		goalController.playerShadow = player.playerShadow;
	}
}
