/*
 * Common base for all tests, run one at a time by the assembly attribute because they share static
 * state such as Engine, PlayerPrefs and Constants. Its constructor runs before each test and
 * clears the engine and the saved prefs. It also sets the build list, a 1920 by 1080 desktop
 * screen and default Constants. Its helpers create objects, wire scripts, build scenes as they
 * load and make the rolling ball.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Each test starts on an empty engine with the game's build list and nothing saved.</summary>
public abstract class GameTest
{
	protected const string Coins = "tijr2rjnfnd2dnfj8j2ufwnf79hfn9nf9hfwf", Stars = "54dadsfwe_i2f358__2564623rwrwinnrewr3686__hgfbbdfgb";
	protected const string Progress = "refegeighhdajdn5452hidih___4623487djshwinndsdsd3627";
	protected const string Bought1 = "sqwdqwdn75s8sfwfwefd4m8m7976aaqqqqrmmss5tertert", Bought2 = "wdqwrdwqdqytxdfkcjwzryeqwqeqevd865827rgtedtufh";
	protected GameTest ()
	{
		Engine.Reset ();
		PlayerPrefs.DeleteAll ();
		Engine.Scenes = new string[38];
		for (int level = 1; level <= 30; level++)
			Engine.Scenes [level] = "Level" + level;
		new[] { "2_StartMenu", "3_LevelSelect", "4_GameOver", "5_CoinShop", "6_PlayerSelection", "7_LevelCompleted" }.CopyTo (Engine.Scenes, 31);
		// The tests name their loading scene Loading, which is the name MenuTests' builder waits
		// for.
		Engine.Scenes [37] = "Loading";
		SystemInfo.deviceType = DeviceType.Desktop;
		Screen.width = 1920;
		Screen.height = 1080;
		Screen.sleepTimeout = 0;
		Constants.SELECTED_PLAYER = 0;
		Constants.SENSITIVITY_MULTIPLIER = 0.9f;
	}

	protected static string Active { get { return SceneManager.GetActiveScene ().name; } }

	/// <summary>
	/// Unlike Program.Make, every object gets a Collider, and z can be set.
	/// </summary>
	protected static GameObject Make (string name, string tag = "Untagged", float x = 0, float y = 0, float z = 0)
	{
		GameObject o = new GameObject (name) { tag = tag };
		o.transform.position = new Vector3 (x, y, z);
		o.AddComponent<Collider> ();
		return o;
	}

	/// <summary>The script on its own object, each public GameObject field wired to an object of its own.</summary>
	protected static T Add<T> (string tag = "Untagged") where T : MonoBehaviour, new()
	{
		T script = Make (typeof(T).Name, tag).AddComponent<T> ();
		// Each public GameObject field, whether set or not, gets a new object named after the
		// field; callers may replace these afterwards.
		foreach (System.Reflection.FieldInfo field in typeof(T).GetFields ())
			if (field.FieldType == typeof(GameObject))
				field.SetValue (script, Make (field.Name));
		return script;
	}

	protected static Text Text (string name) { return Make (name).AddComponent<Text> (); }

	/// <summary>Builds the scene's objects when it loads, as its scene file would.</summary>
	protected static void OnLoad (string scene, Action build)
	{
		// The handler is never removed here, so a later load of the same scene in one test runs
		// every builder registered for it.
		SceneManager.sceneLoaded += (loaded, mode) => {
			if (loaded.name == scene)
				build ();
		};
	}

	protected static void Open (string scene, Action build)
	{
		OnLoad (scene, build);
		SceneManager.LoadScene (scene);
		Engine.Frame ();
	}

	/// <summary>The rolling ball as a level wires it.</summary>
	protected static PlayerController Ball (int player = 0)
	{
		// Set before the script is added and run for a frame, so the chosen ball is in place from
		// its first frame.
		Constants.SELECTED_PLAYER = player;
		PlayerController controller = Add<PlayerController> ("Player");
		controller.transform.position = new Vector3 (1, 2, 3);
		controller.gameObject.AddComponent<Rigidbody> ();
		controller.gameObject.AddComponent<Renderer> ();
		Engine.Frame ();
		return controller;
	}

	protected static void Near (float expected, float actual) { Assert.Equal (expected, actual, 3); }
}
