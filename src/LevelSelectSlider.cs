/*
 * Runs the level-select screen as a row of boards that slide along x, with the centered board at x
 * 0.87. Start reads the saved star total and picks the starting board from saved progress. An
 * arrow tap, found by raycasting the mouse-up point, sets a direction flag and blocks input.
 * Update then slides two boards 0.5 per frame until the incoming board nears center, snaps it
 * there and restores input. UpdateTotalStarText shows star progress and the lock panel for boards
 * 1 and 2, which OnClickUnlockButton opens for coins before reloading the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectSlider : MonoBehaviour
{

	public GameObject[]  levelBoards;
	public GameObject leftArrow;
	public GameObject rightArrow;
	public GameObject confirmationBox;
	public GameObject levelLockPanel;

	public AudioClip ButtonClick;
	public Text totalStarText;
	public Text starsByLevelBoard;
	public Text unlockCoinText;

	/// <summary>
	/// This is the board shown at center. It is set in setLevelBoardsPosition and changes by one
	/// only when a slide finishes.
	/// </summary>
	int centeredBoardIndex;
	int totalStarCount;
	bool isLeftKeyPressed;
	bool isRightKeyPressed;
	bool isTouchEnabled;

	/// <summary>
	/// Every board shares the first board's y and z, so only x ever changes.
	/// </summary>
	float y_position;
	float z_position;

	RaycastHit hit;

	// Use this for initialization
	void Start ()
	{
		totalStarCount = SecurePlayerPrefs.GetInt ("54dadsfwe_i2f358__2564623rwrwinnrewr3686__hgfbbdfgb");
		totalStarText.text = totalStarCount.ToString ();
		y_position = levelBoards [0].transform.position.y;
		z_position = levelBoards [0].transform.position.z;
		isLeftKeyPressed = false;
		isRightKeyPressed = false;
		isTouchEnabled = true;
		confirmationBox.SetActive (false);
		levelLockPanel.SetActive (false);
		setLevelBoardsPosition ();
	}

	void Update ()
	{
		// The ray is built every frame but is used only on a mouse-up while input is enabled.
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		if (isLeftKeyPressed) {
			// At the first board there is nothing to slide in, so the press is dropped and input
			// comes back.
			if (centeredBoardIndex == 0) {
				print ("Do Nothing");
				isLeftKeyPressed = false;
				isTouchEnabled = true;
			} else {
				// From 4.87 the incoming board takes 8 steps of 0.5 to reach 0.87, and the
				// outgoing board goes from 0.87 to -3.13, the spot for later boards.
				if (levelBoards [(centeredBoardIndex - 1)].transform.position.x >= 0.95f) {
					
					levelBoards [(centeredBoardIndex - 1)].transform.position = new Vector3 (levelBoards [(centeredBoardIndex - 1)].transform.position.x - 0.5f,
						y_position, z_position);

					levelBoards [centeredBoardIndex].transform.position = new Vector3 (levelBoards [centeredBoardIndex].transform.position.x - 0.5f,
						y_position, z_position);
				} else {
					centeredBoardIndex = centeredBoardIndex - 1;
					// The snap removes float drift left by the 0.5 steps.
					levelBoards [centeredBoardIndex].transform.position = new Vector3 (0.87f, y_position, z_position);
					isLeftKeyPressed = false;
					isTouchEnabled = true;
				}
				UpdateTotalStarText ();
			}
		} else if (isRightKeyPressed) {
			if (centeredBoardIndex == levelBoards.Length - 1) {
				print ("Do Nothing");
				isRightKeyPressed = false;
				isTouchEnabled = true;
			} else {
				// This mirrors the left slide: the incoming board goes from -3.13 to 0.87 in 8
				// steps, and the outgoing board goes to 4.87.
				if (levelBoards [(centeredBoardIndex + 1)].transform.position.x <= 0.8f) {
				
					levelBoards [(centeredBoardIndex)].transform.position = new Vector3 (levelBoards [(centeredBoardIndex)].transform.position.x + 0.5f,
						y_position, z_position);

					levelBoards [(centeredBoardIndex + 1)].transform.position = new Vector3 (levelBoards [(centeredBoardIndex + 1)].transform.position.x + 0.5f,
						y_position, z_position);
				} else {
					centeredBoardIndex = centeredBoardIndex + 1;
					levelBoards [(centeredBoardIndex)].transform.position = new Vector3 (0.87f, y_position, z_position);
					isRightKeyPressed = false;
					isTouchEnabled = true;
				}
				UpdateTotalStarText ();
			}
		}

		// Taps are ignored while a slide runs, so one press moves exactly one board.
		if (isTouchEnabled) {
			if (Input.GetMouseButtonUp (0)) {
				// The hit is matched to the arrows by object name, so any collider sharing an
				// arrow's name acts as that arrow.
				if (Physics.Raycast (ray, out hit, 100) && hit.transform.name == leftArrow.name) {
					AudioSource.PlayClipAtPoint (ButtonClick, transform.position);
					isLeftKeyPressed = true;
					isRightKeyPressed = false;
					isTouchEnabled = false;
				} else if (Physics.Raycast (ray, out hit, 100) && hit.transform.name == rightArrow.name) {
					AudioSource.PlayClipAtPoint (ButtonClick, transform.position);
					isLeftKeyPressed = false;
					isRightKeyPressed = true;
					isTouchEnabled = false;
				}
			}
		}
	}

	void UpdateTotalStarText()
	{
		string starText = totalStarCount.ToString ();
		// Board 1 needs 20 stars and board 2 needs 45. Below that, the lock panel shows unless the
		// board's unlock value is set, and the text reads like 12/20.
		if (centeredBoardIndex == 1) {
			if(totalStarCount < 20) {
				if (SecurePlayerPrefs.GetInt ("sqwdqwdn75s8sfwfwefd4m8m7976aaqqqqrmmss5tertert") == 0) {
					levelLockPanel.SetActive (true);
					unlockCoinText.text = 1000.ToString ();
				} else {
					levelLockPanel.SetActive (false);
				}
				starText = starText + "/" + 20.ToString ();
			}else {
				levelLockPanel.SetActive (false);
			}	
			
		}
		else if (centeredBoardIndex == 2) {
			if (totalStarCount < 45) {
				if (SecurePlayerPrefs.GetInt ("wdqwrdwqdqytxdfkcjwzryeqwqeqevd865827rgtedtufh") == 0) {
					levelLockPanel.SetActive (true);
					unlockCoinText.text = 5000.ToString ();
				} else {
					levelLockPanel.SetActive (false);
				}
				starText = starText + "/" + 45.ToString ();
			}else {
				levelLockPanel.SetActive (false);
			}	
		}
		else {
			levelLockPanel.SetActive (false);
		}

		starsByLevelBoard.text = starText;
	}

	/// <summary>
	/// Boards before the starting one go to x 4.87, later ones to -3.13, and the starting one to
	/// 0.87. Placing the starting board also sets centeredBoardIndex and the star text.
	/// </summary>
	void setLevelBoardsPosition()
	{
		int boardNumber = getMaxBoardNumber ();
		float x_position;
		for (int i = 0; i < levelBoards.Length; i++) {
			if (i < boardNumber) {
				x_position = 4.87f;
			} else if (i > boardNumber) {
				x_position = -3.13f;
			} else {
				x_position = 0.87f;
				centeredBoardIndex = i;
				UpdateTotalStarText ();
			}
			levelBoards [i].transform.position = new Vector3 (x_position, y_position, z_position);
		}
	}

	int getMaxBoardNumber()
	{
		int completedLevel = SecurePlayerPrefs.GetInt ("refegeighhdajdn5452hidih___4623487djshwinndsdsd3627");

		// Saved progress up to 10 starts on board 0, 11 to 20 on board 1, and anything higher on
		// board 2; for example, 15 gives board 1.
		if(completedLevel <= 10)
		{
			return 0;
		}
		else if(completedLevel <= 20)
		{
			return 1;
		}
		else
		{
			return 2;
		}
	}

	public void OnClickUnlockButton()
	{
		int totalCoinsCount = Constants.GetTotalCoins ();
		// Board 2 costs 5000 coins, and any other board is treated as the 1000-coin unlock. Too
		// few coins opens the confirmation box instead.
		if (centeredBoardIndex == 2) {
			if (totalCoinsCount < 5000) {
				confirmationBox.SetActive (true);
			} else {
				SecurePlayerPrefs.SetInt ("wdqwrdwqdqytxdfkcjwzryeqwqeqevd865827rgtedtufh", 1);
				// Progress is set to 21, so getMaxBoardNumber centers board 2 after the reload.
				SecurePlayerPrefs.SetInt ("refegeighhdajdn5452hidih___4623487djshwinndsdsd3627", 21);
				SecurePlayerPrefs.SetInt ("tijr2rjnfnd2dnfj8j2ufwnf79hfn9nf9hfwf", totalCoinsCount - 5000);
				// Reloading the active scene reruns Start, so the new coin and unlock state is
				// read afresh.
				SceneController.LoadScene (SceneController.GetActiveSceneName());			

			}
		} else {
			if (totalCoinsCount < 1000) {
				confirmationBox.SetActive (true);
			} else {
				SecurePlayerPrefs.SetInt ("sqwdqwdn75s8sfwfwefd4m8m7976aaqqqqrmmss5tertert", 1);
				SecurePlayerPrefs.SetInt ("tijr2rjnfnd2dnfj8j2ufwnf79hfn9nf9hfwf", totalCoinsCount - 1000);
				// Raises progress to 11 only when 10 or under, so it opens board 1 after reload
				// without lowering further progress.
				if(SecurePlayerPrefs.GetInt ("refegeighhdajdn5452hidih___4623487djshwinndsdsd3627") <= 10) {
					SecurePlayerPrefs.SetInt ("refegeighhdajdn5452hidih___4623487djshwinndsdsd3627", 11);
				}
				SceneController.LoadScene (SceneController.GetActiveSceneName());
			}
		}
	}

	public void OnClickCancelButton()
	{
		confirmationBox.SetActive (false);
	}

	public void OnClickBuyCoinsButton()
	{
		SceneController.LoadScene ("5_CoinShop");
	}
}
