/*
 * Runs the level-select screen. Start reads the saved star total and last completed level to hide
 * lock overlays, and on first run it writes a zero star record for each level. It then sets each
 * level's star texture from its saved count. Update waits half a second, then turns a mouse
 * release into a raycast and loads the level whose object name matches the hit. Escape and the
 * button handlers go to other scenes.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectController : MonoBehaviour {
	public GameObject nextLevelPage; //UI to next level page
	public GameObject prevLevelPage; //UI to previous level page
	public AudioClip ButtonClick; // Sound when button Clicked
	public Text totalCoins;
	public GameObject[] starArray;
	public GameObject[] levelNumberArray;
	public GameObject[] levelLocks;
	public GameObject levelLockPanle;
	/// <summary>
	/// A 1-based level counter for Start's star loop, matching the saved key numbering Level1,
	/// Level2, and so on.
	/// </summary>
	int i = 1;
	bool isTouchEnabled;
	RaycastHit hit;
	float TitleTime;
	int totalStarCount;
	Texture starOneTexture;
	Texture starTwoTexture;
	Texture starThreeTexture;
	int lastCompletedLevel;
	int levelIndex;
	// Use this for initialization
	void Start () {
		AdmobLib.LoadBannerAd ();
		totalStarCount = SecurePlayerPrefs.GetInt("54dadsfwe_i2f358__2564623rwrwinnrewr3686__hgfbbdfgb");
		lastCompletedLevel = SecurePlayerPrefs.GetInt ("refegeighhdajdn5452hidih___4623487djshwinndsdsd3627");
		levelIndex = 0;
		// Unlocks every index up to and including the last completed one, so one level past the
		// player's progress is always open, up to the last lock.
		while (levelIndex <= lastCompletedLevel && levelIndex < levelLocks.Length) {
			levelLocks [levelIndex].SetActive (false);
			// Levels at index 10 and 20 are locked again when the star total is below 20 or 45,
			// unless their own stored flag is nonzero. For example, 18 stars with a zero flag
			// keeps lock 10 shown.
			if (levelIndex == 10 && totalStarCount < 20) {
				if (SecurePlayerPrefs.GetInt ("sqwdqwdn75s8sfwfwefd4m8m7976aaqqqqrmmss5tertert") == 0) {
					levelLocks [levelIndex].SetActive (true);
				}
			} else if (levelIndex == 20 && totalStarCount < 45) {
				if (SecurePlayerPrefs.GetInt ("wdqwrdwqdqytxdfkcjwzryeqwqeqevd865827rgtedtufh") == 0) {
					levelLocks [levelIndex].SetActive (true);
				}
			}
			levelIndex++;
		}
		// Only the level 1 record is checked, and if it is absent, levels 1 through
		// starArray.Length are set to zero.
		if (!PlayerPrefs.HasKey("Level"+ 1 + "_687bfouh80hnfdqbdhvfjwbgbr39rnnnf__neqofn545445"))
		{
			for(int count=1;count<=starArray.Length;count++)
			{
				SecurePlayerPrefs.SetInt ("Level" + count + "_687bfouh80hnfdqbdhvfjwbgbr39rnnnf__neqofn545445", 0);
			}

		}
		totalCoins.text = Constants.GetTotalCoins ().ToString ();
		starOneTexture = Resources.Load ("level_Star_1") as Texture;
		starTwoTexture = Resources.Load ("level_Star_2") as Texture;
		starThreeTexture = Resources.Load ("level_Star_3") as Texture;
		// Element n shows level n+1, and a count other than 1 to 3 leaves the texture unchanged.
		foreach (GameObject stars in starArray) {
			if(i <= starArray.Length)
			{
			int starCount = SecurePlayerPrefs.GetInt("Level"+ i + "_687bfouh80hnfdqbdhvfjwbgbr39rnnnf__neqofn545445");
				if(starCount == 3)
				{
				stars.GetComponent<Renderer>().material.mainTexture = starThreeTexture;
				}
				else if(starCount == 2)
				{
				stars.GetComponent<Renderer>().material.mainTexture = starTwoTexture;
				}
				else if(starCount == 1)
				{
				stars.GetComponent<Renderer>().material.mainTexture = starOneTexture;
				}
				i++;
			}
		}

	}
	
	// Update is called once per frame
	void Update () {


		TitleTime += Time.deltaTime;
		if(TitleTime > 0.5f)
		{
			isTouchEnabled = true;
		}
		if(Input.GetKey(KeyCode.Escape))
		{
			AudioSource.PlayClipAtPoint(ButtonClick,transform.position);
			SceneController.LoadScene("6_PlayerSelection");
		}
		// Clicks are ignored while the lock panel is open.
		if(isTouchEnabled && !levelLockPanle.activeSelf)
		{
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);

		if (Input.GetMouseButtonUp(0))
		{
			if (Physics.Raycast(ray, out hit,100)) 
			{
				// The scene name is "Level" plus the matching object's name, for example "Level7".
				foreach(GameObject nameLevel in levelNumberArray)
				{
					if(nameLevel.name == hit.transform.name)
					{
						AudioSource.PlayClipAtPoint(ButtonClick,transform.position);
						LoadingScreenManager.LoadScene("Level" + nameLevel.name);
							
					}
				}
			} 
		} 
		}
	}
	/// <summary>
	/// Unlike Escape, this plays no click sound.
	/// </summary>
	public void OnClickBackButton()
	{
		SceneController.LoadScene("6_PlayerSelection");
	}
	public void OnClickShopButton()
	{
		SceneController.LoadScene("5_CoinShop");
	}
}
