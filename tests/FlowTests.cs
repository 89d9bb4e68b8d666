/*
 * Tests what happens when the ball dies, gets an extra chance or reaches the goal, and test the
 * level-completed screen that follows. Each test wires only the scripts it needs through
 * GameTest's helpers. It moves time with Engine.Frame and makes contact with Engine.Touch or
 * Engine.Leave, then checks the active scene, Constants and PlayerPrefs. The tests count 50 frames
 * to each second of game delay.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Deaths, extra chances, completing a level and the level-completed screen.</summary>
public class FlowTests : GameTest
{
	/// <summary>
	/// The PlayerPrefs keys that these tests read as level 3's stars and best time.
	/// </summary>
	const string Level3Stars = "Level3_687bfouh80hnfdqbdhvfjwbgbr39rnnnf__neqofn545445", Best = "Level3_fveywgfr23grf3bf813yybjnfjo";

	[Theory]
	[InlineData ("Spike", 1, 4)]
	[InlineData ("SpikeCrunch", 1, 4)]
	[InlineData ("Laser", 2, 6)]
	[InlineData ("Beam", 2, 6)]
	[InlineData ("Hole", 2, 2)]
	[InlineData ("Bomb", 2, 3)]
	[InlineData ("Wheel", 2, 5)]
	[InlineData ("TimeoutBox", 7, 1)]
	public void DeathsOpenGameOverAfterTheirDelay (string tag, int seconds, int deathImage)
	{
		PlayerController ball = Ball ();
		GameObject hazard = Make (tag, tag);
		Engine.Touch (ball.gameObject, hazard);
		Assert.Equal (deathImage, Constants.DEATH_IMAGE_NUMBER);
		Assert.Equal (tag.StartsWith ("Spike"), !hazard.activeSelf && ball.bloodParticle.activeSelf);
		// Only the Hole (image 2) and TimeoutBox (image 1) rows keep the 0.9 sensitivity; a hazard
		// with a higher image number is expected to set it to 0.
		Assert.Equal (deathImage > 2 ? 0 : 0.9f, Constants.SENSITIVITY_MULTIPLIER);
		Assert.Equal (tag == "Hole" ? -100 : -30, Physics.gravity.y);
		// A Spike waits one second: after 48 frames no scene is active yet, because this test
		// never loaded one, and two more frames reach 50 and open 4_GameOver.
		Engine.Frame (50 * seconds - 2);
		Assert.Null (Active);
		Engine.Frame (2);
		Assert.Equal ("4_GameOver", Active);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void LeavingAHoleOrTimeoutBoxCancelsTheGameOver ()
	{
		PlayerController ball = Ball ();
		foreach (string tag in new[] { "Hole", "TimeoutBox" }) {
			GameObject trap = Make (tag, tag);
			Engine.Touch (ball.gameObject, trap);
			// The ball leaves after 50 frames, which is short of either trap's delay. Gravity
			// going back to -25, then 400 frames (8 seconds, past TimeoutBox's 7) with no scene,
			// show that both game overs were dropped.
			Engine.Frame (50);
			Engine.Leave (ball.gameObject, trap);
			Assert.Equal (-25, Physics.gravity.y);
		}
		Engine.Frame (400);
		Assert.Null (Active);
	}

	[Fact]
	public void ExtraChancePutsTheBallBackAtTheMilestone ()
	{
		PlayerController ball = Ball (6);
		// After yes, the test expects the ball back at the milestone's x 7 and z 9, with y 2.
		Engine.Touch (ball.gameObject, Make ("Milestone", "Milestone", 7, 0, 9));
		ball.transform.position = new Vector3 (20, -5, 30);
		GameObject spike = Make ("Spike", "Spike");
		Engine.Touch (ball.gameObject, spike);
		// The spike's 50 frames plus one: instead of game over, ball 6 gets the popup, its pause
		// button hides and time stops.
		Engine.Frame (51);
		Assert.True (ball.extraChancePopup.activeSelf);
		Assert.False (ball.pauseButton.activeSelf);
		Assert.Equal (0, Time.timeScale);
		// The popup waits; 100 more frames open no scene.
		Engine.Frame (100);
		Assert.Null (Active);
		ball.OnClickYesForExtraChancePopup ();
		Assert.Equal ("(7.00, 2.00, 9.00)", ball.transform.position.ToString ());
		Assert.True (spike.activeSelf && ball.pauseButton.activeSelf);
		Assert.False (ball.extraChancePopup.activeSelf || ball.bloodParticle.activeSelf);
		Assert.Equal (0.9f, Constants.SENSITIVITY_MULTIPLIER);
		Assert.Equal (1, Time.timeScale);

		// A second death brings the popup again for this ball; the bomb's delay is two seconds,
		// hence 101 frames.
		Engine.Touch (ball.gameObject, Make ("Bomb", "Bomb"));
		Engine.Frame (101);
		Assert.True (ball.extraChancePopup.activeSelf);
		ball.OnClickNoForExtraChancePopup ();
		Engine.Frame ();
		Assert.Equal ("4_GameOver", Active);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void Ball5HasOneExtraLifeAndIsTouchedAgainAfterALaser ()
	{
		// Ball 5 gets the popup once; after yes, touching the same laser again leads straight to
		// game over two seconds later.
		PlayerController ball = Ball (5);
		PlayerLaserController laser = ball.gameObject.AddComponent<PlayerLaserController> ();
		laser.breakablePlayer = Make ("Pieces");
		laser.playerShadow = ball.playerShadow;
		GameObject beam = Make ("Laser", "Laser");
		Engine.Frame ();
		Engine.Touch (ball.gameObject, beam);
		Engine.Frame (101);
		ball.OnClickYesForExtraChancePopup ();
		Engine.Touch (ball.gameObject, beam);
		Engine.Frame (101);
		Assert.Equal ("4_GameOver", Active);
	}

	[Fact]
	public void ReachingTheGoalSavesTheResultsTwoSecondsLater ()
	{
		GoalController goal = null;
		KeyRotator key = null;
		// Builds Level3 with a level controller, a key tagged Key, and a goal whose player is a
		// hidden PlayerJumper with its own wired particle.
		Open ("Level3", () => {
			Make ("Level").AddComponent<CustomController> ();
			key = Add<KeyRotator> ("Key");
			goal = Add<GoalController> ();
			goal.player = Add<PlayerJumper> ().gameObject;
			goal.player.SetActive (false);
		});
		// Only the first key will be touched, so the test expects a one-star result.
		Constants.IS_SECOND_KEY_COLLECTED = false;
		PlayerPrefs.SetInt (Stars, 5);
		// Together with the 102 frames after the goal, these frames make about 4 seconds, which
		// the test expects as both the current and the best time.
		Engine.Frame (100);
		GameObject ball = Make ("Ball", "Player");
		Engine.Touch (ball, key.gameObject);
		Engine.Touch (ball, goal.gameObject);
		Assert.False (ball.activeSelf || goal.playerShadow.activeSelf);
		Engine.Frame (20);
		Assert.True (goal.player.GetComponent<PlayerJumper> ().particle.activeSelf);
		Assert.True (goal.player.transform.position.y > 0.1f);
		// After the goal, the scene stays in Level3 for 101 frames and switches on the 102nd.
		Engine.Frame (81);
		Assert.Equal ("Level3", Active);
		Engine.Frame ();
		Assert.Equal ("7_LevelCompleted", Active);
		// With 5 stars in total and none saved for level 3, the total is expected to rise by the 2
		// saved for the level, to 7.
		Assert.Equal (new[] { 1, 4 }, new[] { Constants.STAR_OWNED, (int)Constants.LEVEL_COMPLETE_CURRENT_TIME });
		Assert.Equal (new[] { 2, 7 }, new[] { PlayerPrefs.GetInt (Level3Stars), PlayerPrefs.GetInt (Stars) });
		Assert.Equal (4, PlayerPrefs.GetFloat (Best));
	}

	[Theory]
	[InlineData (true, 3, 9, 8)]
	[InlineData (false, 2, 2, 2)]
	public void ACompletedLevelKeepsTheBestStarsAndTime (bool bothKeys, int stars, int savedTime, int bestTime)
	{
		// Row one: both keys give 3 stars against the 2 saved, so the total goes from 10 to 11,
		// and 400 frames (8 seconds) beat the saved 9. Row two: 2 stars add nothing, and the saved
		// 2 seconds stays the best.
		PlayerPrefs.SetInt (Level3Stars, 2);
		PlayerPrefs.SetInt (Stars, 10);
		PlayerPrefs.SetFloat (Best, savedTime);
		Open ("Level3", () => Make ("Level").AddComponent<CustomController> ());
		Constants.IS_KEY_COLLECTED = Constants.IS_SECOND_KEY_COLLECTED = bothKeys;
		Engine.Frame (400);
		// Setting the flag directly ends the level without a goal object.
		Constants.IS_LEVEL_COMPLETE = true;
		Engine.Frame ();
		Assert.Equal (new[] { stars, stars + 8 }, new[] { PlayerPrefs.GetInt (Level3Stars), PlayerPrefs.GetInt (Stars) });
		Assert.Equal (bestTime, PlayerPrefs.GetFloat (Best));
	}

	/// <summary>
	/// congratsBox is not set here; as a public GameObject field it gets its own object from Add,
	/// which the share test then checks.
	/// </summary>
	LevelCompletedController Completed ()
	{
		LevelCompletedController screen = null;
		Open ("7_LevelCompleted", () => {
			screen = Add<LevelCompletedController> ();
			screen.stars = new[] { Make ("1").AddComponent<Image> (), Make ("2").AddComponent<Image> (), Make ("3").AddComponent<Image> () };
			screen.levelName = Text ("Name");
			screen.currentTime = Text ("Time");
			screen.bestTime = Text ("Best");
			screen.coinCount = Text ("Coins");
			screen.totalCoins = Text ("Total");
			screen.freeCoinText = Text ("Free");
		});
		Engine.Frame ();
		return screen;
	}

	[Fact]
	public void LevelCompletedScreenShowsTheResultsAndGoesOn ()
	{
		Constants.STAR_OWNED = 1;
		Constants.CURRENT_SCENE_NAME = "Level3";
		Constants.CURRENT_LEVEL_INDEX = 3;
		Constants.LEVEL_COMPLETE_CURRENT_TIME = 12;
		Constants.CURRENT_LEVEL_COIN_SCORE = 0;
		PlayerPrefs.SetFloat (Best, 10);
		PlayerPrefs.SetInt (Coins, 50);
		PlayerPrefs.SetInt (Progress, 2);
		LevelCompletedController screen = Completed ();
		Assert.Equal (new[] { true, true, false }, System.Array.ConvertAll (screen.stars, s => s.gameObject.activeSelf));
		// Best shows the saved 10 rather than this run's 12, and progress moves from 2 to 3 for
		// finishing level 3.
		Assert.Equal ("Level3 : Completed|12 Sec|10 Sec|0|50", string.Join ("|", screen.levelName.text, screen.currentTime.text, screen.bestTime.text, screen.coinCount.text, screen.totalCoins.text));
		Assert.Equal (3, PlayerPrefs.GetInt (Progress));

		// A finished share is expected to add 10 to 19 coins to the total and show the congrats
		// box; OK hides the box, and the total text shows the new sum.
		LevelCompletedController.FacebookShareCallBack ();
		Engine.Frame ();
		int reward = int.Parse (screen.freeCoinText.text);
		Assert.InRange (reward, 10, 19);
		Assert.Equal (50 + reward, Constants.GetTotalCoins ());
		Assert.True (screen.congratsBox.activeSelf);
		screen.OnClickOkButton ();
		Assert.False (screen.congratsBox.activeSelf);
		Assert.Equal ((50 + reward).ToString (), screen.totalCoins.text);

		// Each button is clicked in turn and given a frame; from level 3, Next opens Level4.
		foreach ((System.Action click, string scene) in new (System.Action, string)[] { (screen.OnClickNextButton, "Level4"), (screen.OnClickRestartButton, "Level3"),
			(screen.OnClickLevelSelectButton, "3_LevelSelect"), (screen.OnClickShopButton, "5_CoinShop") }) {
			click ();
			Engine.Frame ();
			Assert.Equal (scene, Active);
		}
	}

	[Theory]
	[InlineData (10, 19, null, "3_LevelSelect")]
	[InlineData (10, 20, null, "Level11")]
	[InlineData (10, 0, Bought1, "Level11")]
	[InlineData (20, 44, null, "3_LevelSelect")]
	[InlineData (20, 45, null, "Level21")]
	[InlineData (20, 0, Bought2, "Level21")]
	public void NextAfterABoardNeedsItBoughtOrEnoughStars (int level, int stars, string bought, string next)
	{
		// After level 10, Next needs 20 stars or Bought1, and after level 20 it needs 45 stars or
		// Bought2; short of both it goes to the level select, and progress never changes.
		Constants.CURRENT_LEVEL_INDEX = level;
		PlayerPrefs.SetInt (Stars, stars);
		// With no purchase the row writes a key named none, so the same call serves every row.
		PlayerPrefs.SetInt (bought ?? "none", 1);
		PlayerPrefs.SetInt (Progress, 25);
		Completed ().OnClickNextButton ();
		Engine.Frame ();
		Assert.Equal (next, Active);
		Assert.Equal (25, PlayerPrefs.GetInt (Progress));
	}
}
