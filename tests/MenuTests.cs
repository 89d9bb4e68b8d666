/*
 * Tests the start menu, the loading screen, the level select with its board carousel, the pause
 * menu and the level title. Helpers register builders that create each scene's objects when it
 * loads. Clicks are sent in pixels on GameTest's 1920 by 1080 screen, and each is followed by a
 * frame. The tests then check the active scene, the UI texts and PlayerPrefs.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Start menu, loading screen, level select, board carousel, pause and level title.</summary>
public class MenuTests : GameTest
{
	/// <summary>
	/// Set by the builder from LoadingScene when the Loading scene opens; null until then.
	/// </summary>
	LoadingScreenManager loading;

	/// <summary>
	/// This only registers the builder; the scene loads later, in the given mode, when the test
	/// triggers it.
	/// </summary>
	void LoadingScene (LoadSceneMode mode)
	{
		OnLoad ("Loading", () => {
			loading = Make ("Loading").AddComponent<LoadingScreenManager> ();
			loading.loadingText = loading.gameObject.AddComponent<Text> ();
			loading.audioListener = loading.gameObject.AddComponent<AudioListener> ();
			loading.loadSceneMode = mode;
		});
	}

	static void Click (float x, float y)
	{
		Engine.Click (new Vector3 (x, y, 0));
		Engine.Frame ();
	}

	[Fact]
	public void StartMenuButtons ()
	{
		LoadingScene (LoadSceneMode.Single);
		Open ("2_StartMenu", () => Make ("Menu").AddComponent<MenuController> ().menuScreen = Make ("Screen").AddComponent<GUITexture> ());
		StringWriter log = new StringWriter ();
		Console.SetOut (log);
		// Five clicks but only four lines expected, so one of these spots prints nothing.
		foreach (float x in new[] { 0.1f, 0.25f, 0.75f, 0.9f, 0.95f })
			Click (x * 1920, (x == 0.1f ? 0.9f : 0.1f) * 1080);
		Assert.Equal ("Touch for Help\nTouch to Share on FB\nTouch to Share on FB\nTouch to See Credits\n", log.ToString ().Replace ("\r", ""));
		Assert.Equal ("2_StartMenu", Active);
		// The centre opens the loading scene, which hands over to the level select within 20
		// frames.
		Click (960, 540);
		Assert.Equal ("Loading", Active);
		Engine.Frame (20);
		Assert.Equal ("3_LevelSelect", Active);
		SceneManager.LoadScene ("2_StartMenu");
		Engine.Frame ();
		Click (100, 108);
		Assert.Equal ("5_CoinShop", Active);
	}

	[Fact]
	public void LoadingScreenSwitchesAfterWaitOnLoadEnd ()
	{
		LoadingScene (LoadSceneMode.Single);
		LoadingScreenManager.LoadScene ("Level3");
		// After 6 frames the text reads LOADING... with alpha about 0.12; the switch to Level3
		// comes on frame 17, one after the 16 run here.
		Engine.Frame (6);
		Assert.Equal ("LOADING...", loading.loadingText.text);
		Near (0.12f, loading.loadingText.color.a);
		Engine.Frame (10);
		Assert.Equal ("Loading", Active);
		Engine.Frame ();
		Assert.Equal ("Level3", Active);
	}

	[Fact]
	public void AdditiveLoadingAddsTheSceneAndUnloadsItself ()
	{
		LoadingScene (LoadSceneMode.Additive);
		bool added = false;
		OnLoad ("Level3", () => added = true);
		LoadingScreenManager.LoadScene ("Level3");
		// In additive mode, by frame 16 Level3 has loaded beside the loading scene and the audio
		// listener is off, but Loading stays active until the next frame; after that the text's
		// alpha stops changing.
		Engine.Frame (16);
		Assert.True (added);
		Assert.False (loading.audioListener.enabled);
		Assert.Equal ("Loading", Active);
		Engine.Frame ();
		Assert.Equal ("Level3", Active);
		float alpha = loading.loadingText.color.a;
		Engine.Frame (5);
		Assert.Equal (alpha, loading.loadingText.color.a);
	}

	/// <summary>
	/// The levels lie in one row at y 500, with level n at x 100 * (n - 1) and a 50 by 50 scale, so
	/// a click at (100, 500) hits level 2.
	/// </summary>
	LevelSelectController LevelSelect ()
	{
		LevelSelectController levels = null;
		Open ("3_LevelSelect", () => {
			Make ("Camera", "MainCamera", 0, 0, -10).AddComponent<Camera> ();
			levels = Make ("Levels").AddComponent<LevelSelectController> ();
			levels.totalCoins = Text ("Coins");
			levels.levelLockPanle = Make ("LockPanel");
			levels.levelLockPanle.SetActive (false);
			levels.starArray = new GameObject[30];
			levels.levelNumberArray = new GameObject[30];
			levels.levelLocks = new GameObject[30];
			for (int i = 0; i < 30; i++) {
				levels.starArray [i] = Make ("Stars");
				levels.starArray [i].AddComponent<Renderer> ();
				levels.levelNumberArray [i] = Make ((i + 1).ToString (), "Untagged", 100 * i, 500);
				levels.levelNumberArray [i].transform.localScale = new Vector3 (50, 50, 1);
				levels.levelLocks [i] = Make ("Lock");
			}
		});
		Engine.Frame ();
		return levels;
	}

	[Fact]
	public void LevelSelectShowsProgressAndOpensATappedLevel ()
	{
		LoadingScene (LoadSceneMode.Single);
		PlayerPrefs.SetInt (Coins, 150);
		PlayerPrefs.SetInt (Progress, 3);
		// Level 1 saves 3 stars, level 2 saves one and level 3 none, so the expected textures are
		// level_Star_3, level_Star_1 and none.
		PlayerPrefs.SetInt ("Level1_687bfouh80hnfdqbdhvfjwbgbr39rnnnf__neqofn545445", 3);
		PlayerPrefs.SetInt ("Level2_687bfouh80hnfdqbdhvfjwbgbr39rnnnf__neqofn545445", 1);
		LevelSelectController levels = LevelSelect ();
		Assert.Equal ("150", levels.totalCoins.text);
		Assert.Equal ("level_Star_3", levels.starArray [0].GetComponent<Renderer> ().material.mainTexture.name);
		Assert.Equal ("level_Star_1", levels.starArray [1].GetComponent<Renderer> ().material.mainTexture.name);
		Assert.Null (levels.starArray [2].GetComponent<Renderer> ().material.mainTexture);
		// Progress 3 leaves levels 1 to 4 open and locks level 5.
		Assert.Equal (new[] { false, false, false, false, true }, Array.ConvertAll (levels.levelLocks [..5], l => l.activeSelf));
		// A tap right after opening is ignored. After 25 frames it is still ignored while the lock
		// panel shows, and it goes through once the panel is hidden, loading level 2 through the
		// loading scene.
		Click (100, 500);
		Assert.Equal ("3_LevelSelect", Active);
		Engine.Frame (25);
		levels.levelLockPanle.SetActive (true);
		Click (100, 500);
		Assert.Equal ("3_LevelSelect", Active);
		levels.levelLockPanle.SetActive (false);
		Click (100, 500);
		Assert.Equal ("Loading", Active);
		Assert.Equal ("Level2", LoadingScreenManager.sceneToLoad);
	}

	[Theory]
	[InlineData (12, 19, null, 10, true)]
	[InlineData (12, 20, null, 10, false)]
	[InlineData (12, 19, Bought1, 10, false)]
	[InlineData (22, 44, null, 20, true)]
	[InlineData (22, 45, null, 20, false)]
	[InlineData (22, 44, Bought2, 20, false)]
	[InlineData (30, 45, null, 29, false)]
	public void BoardGatesLockTheirFirstLevel (int progress, int stars, string bought, int lockIndex, bool locked)
	{
		// Level 11 (index 10) opens with 20 stars or Bought1, and level 21 (index 20) with 45
		// stars or Bought2; with progress 30 and 45 stars, level 30 is open too. The level before
		// each gate is always expected open.
		PlayerPrefs.SetInt (Progress, progress);
		PlayerPrefs.SetInt (Stars, stars);
		PlayerPrefs.SetInt (bought ?? "none", 1);
		LevelSelectController levels = LevelSelect ();
		Assert.Equal (locked, levels.levelLocks [lockIndex].activeSelf);
		Assert.False (levels.levelLocks [lockIndex - 1].activeSelf);
	}

	[Fact]
	public void LevelSelectBackAndShop ()
	{
		LevelSelectController levels = LevelSelect ();
		levels.OnClickShopButton ();
		Engine.Frame ();
		Assert.Equal ("5_CoinShop", Active);
		// Back goes to player selection, and Escape on a fresh level select is expected to do the
		// same.
		levels.OnClickBackButton ();
		Engine.Frame ();
		Assert.Equal ("6_PlayerSelection", Active);
		LevelSelect ();
		Input.SetKey (KeyCode.Escape, true);
		Engine.Frame ();
		Assert.Equal ("6_PlayerSelection", Active);
	}

	/// <summary>
	/// Add wires the arrows, the confirmation box and the lock panel as objects of their own; the
	/// arrows are then placed at (100, 500) and (1800, 500) and scaled to 100 so that clicks there
	/// hit them.
	/// </summary>
	LevelSelectSlider Carousel ()
	{
		LevelSelectSlider slider = null;
		Open ("3_LevelSelect", () => {
			Make ("Camera", "MainCamera", 0, 0, -10).AddComponent<Camera> ();
			slider = Add<LevelSelectSlider> ();
			slider.levelBoards = new[] { Make ("Board0"), Make ("Board1"), Make ("Board2") };
			slider.leftArrow.transform.position = new Vector3 (100, 500, 0);
			slider.rightArrow.transform.position = new Vector3 (1800, 500, 0);
			slider.leftArrow.transform.localScale = slider.rightArrow.transform.localScale = new Vector3 (100, 100, 1);
			slider.totalStarText = Text ("TotalStars");
			slider.starsByLevelBoard = Text ("BoardStars");
			slider.unlockCoinText = Text ("UnlockCoins");
		});
		Engine.Frame ();
		return slider;
	}

	static float[] Boards (LevelSelectSlider slider) { return Array.ConvertAll (slider.levelBoards, b => b.transform.position.x); }

	[Fact]
	public void CarouselSlidesAndUnlocksABoard ()
	{
		PlayerPrefs.SetInt (Progress, 15);
		PlayerPrefs.SetInt (Stars, 10);
		PlayerPrefs.SetInt (Coins, 6000);
		LevelSelectSlider slider = Carousel ();
		// Progress 15 starts on the second board. The boards sit 4 apart, and the current one is
		// at 0.87. That board needs 20 stars, so with 10 stars it shows 10/20, the lock panel and
		// a 1000-coin unlock price.
		Assert.Equal (new[] { 4.87f, 0.87f, -3.13f }, Boards (slider));
		Assert.Equal ("10/20", slider.starsByLevelBoard.text);
		Assert.True (slider.levelLockPanel.activeSelf);
		Assert.Equal ("1000", slider.unlockCoinText.text);
		// The right arrow slides the third board to 0.87 within 10 frames; its gate asks for 45
		// stars or 5000 coins.
		Click (1800, 500);
		Engine.Frame (10);
		Near (0.87f, slider.levelBoards [2].transform.position.x);
		Assert.Equal ("10/45", slider.starsByLevelBoard.text);
		Assert.Equal ("5000", slider.unlockCoinText.text);
		// Unlocking pays 5000 of the 6000 coins, sets Bought2 and raises progress to 21; the scene
		// then reloads, which gives a new slider.
		slider.OnClickUnlockButton ();
		Assert.Equal (new[] { 1000, 1, 21 }, new[] { PlayerPrefs.GetInt (Coins), PlayerPrefs.GetInt (Bought2), PlayerPrefs.GetInt (Progress) });
		Engine.Frame (2);
		Assert.NotSame (slider, Carousel ());
	}

	[Fact]
	public void CarouselEndsGatesAndTooFewCoins ()
	{
		PlayerPrefs.SetInt (Coins, 999);
		LevelSelectSlider slider = Carousel ();
		// With no progress, the first board shows only the star count, and after a left-arrow
		// click it stays at 0.87 while the others sit at -3.13.
		Assert.Equal ("0", slider.starsByLevelBoard.text);
		Click (100, 500);
		Engine.Frame (5);
		Assert.Equal (new[] { 0.87f, -3.13f, -3.13f }, Boards (slider));
		// 999 coins are short of the 1000 price, so the confirmation box opens and no coins are
		// taken.
		slider.OnClickUnlockButton ();
		Assert.True (slider.confirmationBox.activeSelf);
		Assert.Equal (999, PlayerPrefs.GetInt (Coins));
		slider.OnClickCancelButton ();
		Assert.False (slider.confirmationBox.activeSelf);

		PlayerPrefs.SetInt (Coins, 1000);
		PlayerPrefs.SetInt (Progress, 10);
		// 1000 coins buy the second board from progress 10: coins drop to 0, Bought1 is set and
		// progress becomes 11, so on reload the board shows 0/20 and no lock panel.
		slider.OnClickUnlockButton ();
		Assert.Equal (new[] { 0, 1, 11 }, new[] { PlayerPrefs.GetInt (Coins), PlayerPrefs.GetInt (Bought1), PlayerPrefs.GetInt (Progress) });
		Engine.Frame ();
		slider = Carousel ();
		Assert.Equal ("0/20", slider.starsByLevelBoard.text);
		Assert.False (slider.levelLockPanel.activeSelf);

		// Progress 30 with 45 stars opens on the last board, unlocked, and the right arrow leaves
		// it in place.
		PlayerPrefs.SetInt (Progress, 30);
		PlayerPrefs.SetInt (Stars, 45);
		slider = Carousel ();
		Assert.Equal ("45", slider.starsByLevelBoard.text);
		Assert.False (slider.levelLockPanel.activeSelf);
		Click (1800, 500);
		Engine.Frame (5);
		Assert.Equal (new[] { 4.87f, 4.87f, 0.87f }, Boards (slider));
		slider.OnClickBuyCoinsButton ();
		Engine.Frame ();
		Assert.Equal ("5_CoinShop", Active);
	}

	[Fact]
	public void PauseStopsTimeAndItsButtonsGoOn ()
	{
		// Add wires levelLoader to an object of its own, which then gets the pause button script
		// pointing back at the hidden menu.
		PauseMenuController pause = Add<PauseMenuController> ();
		LevelLoaderScript button = pause.levelLoader.AddComponent<LevelLoaderScript> ();
		GameObject menu = button.pause = pause.gameObject;
		menu.SetActive (false);
		Engine.Frame ();
		// Escape opens the menu, pauses audio and time and hides the button; resume reverses all
		// of this, and a click at (1900, 1070) opens the menu again.
		Input.SetKey (KeyCode.Escape, true);
		Engine.Frame ();
		Input.SetKey (KeyCode.Escape, false);
		Assert.True (menu.activeSelf && AudioListener.pause);
		Assert.Equal (0, Time.timeScale);
		Assert.False (button.gameObject.activeSelf);
		pause.OnClickResumeButton ();
		Assert.True (button.gameObject.activeSelf);
		Assert.False (menu.activeSelf || AudioListener.pause);
		Assert.Equal (1, Time.timeScale);
		Click (1900, 1070);
		Assert.True (menu.activeSelf && AudioListener.pause);

		Constants.CURRENT_LEVEL_INDEX = 4;
		// Time and audio are paused again before each button, and each button is expected to undo
		// both and open its scene; restart opens Level4 from index 4.
		foreach ((Action click, string scene) in new (Action, string)[] { (pause.OnClickRestartButton, "Level4"), (pause.OnClickLevelsButton, "3_LevelSelect"), (pause.OnClickMenuButton, "2_StartMenu") }) {
			Time.timeScale = 0;
			AudioListener.pause = true;
			click ();
			Engine.Frame ();
			Assert.Equal (scene, Active);
			Assert.Equal (1, Time.timeScale);
			Assert.False (AudioListener.pause);
		}
	}

	[Fact]
	public void LevelTitleSpacesTheSceneName ()
	{
		Text title = null;
		// The title comes from the scene name: Level5 becomes Level 5.
		Open ("Level5", () => (title = Text ("Title")).gameObject.AddComponent<LevelStartUIButtonController> ());
		Engine.Frame ();
		Assert.Equal ("Level 5", title.text);
	}
}
