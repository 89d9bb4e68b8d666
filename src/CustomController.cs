using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The level's controller: times the level, saves its results once it is complete and ends the game
/// on a timeout.
/// </summary>
public class CustomController : MonoBehaviour
{
	float levelTime;

	void Start ()
	{
		// Level N sits at build index N, so the next level is CURRENT_LEVEL_INDEX + 1.
		Scene scene = SceneManager.GetActiveScene ();
		Constants.CURRENT_LEVEL_INDEX = scene.buildIndex;
		Constants.CURRENT_SCENE_NAME = scene.name;
		Constants.IS_LEVEL_COMPLETE = false;
		// A death sets it to 0, so a restarted level steers again.
		Constants.SENSITIVITY_MULTIPLIER = 0.9f;
		Constants.CURRENT_LEVEL_COIN_SCORE = 0;
		levelTime = 0;
	}

	void Update ()
	{
		levelTime += Time.deltaTime;
		if (Constants.IS_LEVEL_COMPLETE) {
			Constants.LEVEL_COMPLETE_CURRENT_TIME = Mathf.Round (levelTime);
			// The level earns one star plus one a key; STAR_OWNED counts the keys.
			Constants.STAR_OWNED = (Constants.IS_KEY_COLLECTED ? 1 : 0) + (Constants.IS_SECOND_KEY_COLLECTED ? 1 : 0);
			string starKey = "Level" + Constants.CURRENT_LEVEL_INDEX + "_687bfouh80hnfdqbdhvfjwbgbr39rnnnf__neqofn545445";
			int savedStars = SecurePlayerPrefs.GetInt (starKey);
			if (Constants.STAR_OWNED + 1 > savedStars) {
				SecurePlayerPrefs.SetInt ("54dadsfwe_i2f358__2564623rwrwinnrewr3686__hgfbbdfgb",
					SecurePlayerPrefs.GetInt ("54dadsfwe_i2f358__2564623rwrwinnrewr3686__hgfbbdfgb") + Constants.STAR_OWNED + 1 - savedStars);
				SecurePlayerPrefs.SetInt (starKey, Constants.STAR_OWNED + 1);
			}
			string bestTimeKey = Constants.CURRENT_SCENE_NAME + "_fveywgfr23grf3bf813yybjnfjo";
			if (!PlayerPrefs.HasKey (bestTimeKey) || Constants.LEVEL_COMPLETE_CURRENT_TIME < SecurePlayerPrefs.GetFloat (bestTimeKey)) {
				SecurePlayerPrefs.SetFloat (bestTimeKey, Constants.LEVEL_COMPLETE_CURRENT_TIME);
			}
			SceneController.LoadScene ("7_LevelCompleted");
		}
	}

	public static void GameTimeOut ()
	{
		// The extra chance popup leaves time stopped.
		Time.timeScale = 1;
		SceneController.LoadScene ("4_GameOver");
	}
}
