/*
 * Runs the level-complete screen. Start loads a banner ad, reads the saved star and coin totals,
 * hides every star image, fills the name, time and coin texts, and raises the saved level index if
 * this level's index is higher. Update shows the earned stars and watches a static flag that
 * FacebookShareCallBack sets, granting one random coin bonus each time the flag is set. The button
 * handlers load level select, the shop, the next level or this level again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;

public class LevelCompletedController : MonoBehaviour
{
	public Image[] stars;
	public Text levelName;

	public Text currentTime;
	public Text bestTime;
	public Text coinCount;

	public Text totalCoins;
	public Text freeCoinText;
	public GameObject congratsBox;

	int totalstars;
	int totalCoinsCount;
	/// <summary>
	/// The field is static so the static callback can set it; Update reads and clears it on the
	/// next frame.
	/// </summary>
	static bool isSharedOnFacebook = false;
	// Use this for initialization
	void Start ()
	{
		AdmobLib.LoadBannerAd ();
		totalstars = SecurePlayerPrefs.GetInt ("54dadsfwe_i2f358__2564623rwrwinnrewr3686__hgfbbdfgb");
		totalCoinsCount = Constants.GetTotalCoins ();
		DisableStars ();
		SetTextOnUI ();
		SetMaxCompletedLevel ();
		// Clearing the flag here means a share flagged before this screen started gives no bonus.
		isSharedOnFacebook = false;
		congratsBox.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
		// A new coroutine starts every frame. Its loop shows the stars at once, and the long wait
		// only keeps it alive.
		StartCoroutine(SetStars ());
		if(isSharedOnFacebook)
		{
			isSharedOnFacebook = false;
			AfterFBShare ();
		}

	}

	IEnumerator  SetStars ()
	{
		// The loop runs through j equal to STAR_OWNED, so a STAR_OWNED of 2 shows three stars and
		// needs stars to hold at least three.
		for (int j = 0; j <= Constants.STAR_OWNED; j++) {
			stars [j].gameObject.SetActive (true);
		}
		yield return new WaitForSeconds (100000.0f);
	}

	void SetTextOnUI()
	{
		levelName.text = Constants.CURRENT_SCENE_NAME + " : Completed";
		// The best time is read from a per-scene key: the scene name plus a fixed suffix.
		bestTime.text = SecurePlayerPrefs.GetFloat (Constants.CURRENT_SCENE_NAME + "_fveywgfr23grf3bf813yybjnfjo") + " Sec";
		currentTime.text = Constants.LEVEL_COMPLETE_CURRENT_TIME + " Sec";
		coinCount.text = Constants.CURRENT_LEVEL_COIN_SCORE.ToString();
		setTotalCoinsText ();
	}

	void DisableStars()
	{
		foreach (Image image in stars) {
			image.gameObject.SetActive (false);
		}
	}
		
	void SetMaxCompletedLevel()
	{
		// The saved index is only raised, never lowered, so replaying an earlier level keeps later
		// progress.
		if(SecurePlayerPrefs.GetInt("refegeighhdajdn5452hidih___4623487djshwinndsdsd3627") < Constants.CURRENT_LEVEL_INDEX)
		{
			SecurePlayerPrefs.SetInt("refegeighhdajdn5452hidih___4623487djshwinndsdsd3627",Constants.CURRENT_LEVEL_INDEX);
		}
	}

	public void OnClickLevelSelectButton()
	{
		SceneController.LoadScene ("3_LevelSelect");
	}

	public void OnClickShopButton()
	{
		SceneController.LoadScene ("5_CoinShop");
	}

	public void OnClickFacebookButton()
	{
		Debug.Log ("FB Button Clicked");
	}

	public void OnClickNextButton()
	{
		// After levels 10 and 20, moving on needs the matching unlock value set to 1, or at least
		// 20 or 45 stars. Otherwise it returns to level select.
		if (Constants.CURRENT_LEVEL_INDEX == 10) {
			if (SecurePlayerPrefs.GetInt ("sqwdqwdn75s8sfwfwefd4m8m7976aaqqqqrmmss5tertert") == 1 || 
				totalstars >= 20) {
				SceneController.LoadScene (Constants.CURRENT_LEVEL_INDEX + 1);
			} else {
				SceneController.LoadScene ("3_LevelSelect");
			}
		} else if (Constants.CURRENT_LEVEL_INDEX == 20) {
			if (SecurePlayerPrefs.GetInt ("wdqwrdwqdqytxdfkcjwzryeqwqeqevd865827rgtedtufh") == 1 || 
				totalstars >= 45) {
				SceneController.LoadScene (Constants.CURRENT_LEVEL_INDEX + 1);
			} else {
				SceneController.LoadScene ("3_LevelSelect");
			}
		} else {
			SceneController.LoadScene (Constants.CURRENT_LEVEL_INDEX + 1);
		}
	}

	public void OnClickRestartButton()
	{
		SceneController.LoadScene (Constants.CURRENT_LEVEL_INDEX);
	}

	void AfterFBShare()
	{
		// Integer Random.Range excludes its maximum, so the bonus is 10 to 19.
		int freeCoinsWon = UnityEngine.Random.Range (10, 20);
		totalCoinsCount = totalCoinsCount + freeCoinsWon;
		freeCoinText.text = freeCoinsWon.ToString ();
		congratsBox.SetActive (true);
		// The saved total updates now, but the shown total waits for OnClickOkButton.
		SecurePlayerPrefs.SetInt ("tijr2rjnfnd2dnfj8j2ufwnf79hfn9nf9hfwf",totalCoinsCount);
	}

	void setTotalCoinsText()
	{
		totalCoins.text = totalCoinsCount.ToString ();
	}

	public void OnClickOkButton()
	{
		congratsBox.SetActive (false);
		setTotalCoinsText ();
	}

	public static void FacebookShareCallBack()
	{
		isSharedOnFacebook = true;
	}
}
