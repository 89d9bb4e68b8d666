using UnityEngine;

/// <summary>
/// Game state shared across the scripts of one run.
/// </summary>
public class Constants
{
	public static bool IS_KEY_COLLECTED;
	public static bool IS_SECOND_KEY_COLLECTED;
	public static bool IS_LEVEL_COMPLETE;
	public static bool IS_SPECIAL_BALL;

	public static int STAR_OWNED;
	public static int CURRENT_LEVEL_COIN_SCORE;
	public static int CURRENT_LEVEL_INDEX;
	public static int SELECTED_PLAYER;
	public static int BALL_SPEED;
	public static int DEATH_IMAGE_NUMBER;

	public static float LEVEL_COMPLETE_CURRENT_TIME;
	public static float SENSITIVITY_MULTIPLIER = 0.9f;

	public static string CURRENT_SCENE_NAME;

	/// <summary>
	/// The saved coin total, the key that the unlock and the share reward write.
	/// </summary>
	public static int GetTotalCoins()
	{
		return SecurePlayerPrefs.GetInt ("tijr2rjnfnd2dnfj8j2ufwnf79hfn9nf9hfwf");
	}
}
