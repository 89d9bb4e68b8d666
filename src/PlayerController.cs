/*
 * Moves the player ball. FixedUpdate pushes the rigidbody with keyboard axes on desktop or
 * calibrated tilt on mobile, scaled by the shared BALL_SPEED and SENSITIVITY_MULTIPLIER.
 * OnTriggerEnter maps hazard tags to GameOver codes, which freeze input, record DEATH_IMAGE_NUMBER
 * and schedule callTimeOut. callTimeOut either ends the game through CustomController or, for a
 * special ball with lives left, pauses time and shows the extra-chance popup. Accepting the popup
 * respawns the ball at the last milestone's x and z and at the starting height.
 */
using System.Linq;
using UnityEngine;
using System.Collections.Generic;

public class PlayerController : MonoBehaviour
{
	public AudioClip spikeCollide;
	public Rigidbody playerRigidBody;
	public GameObject playerShadow;
	public GameObject extraChancePopup;
	public GameObject bloodParticle;
	public GameObject pauseButton;

    private GameObject disableObject = null;
    private static Quaternion calibrationQuaternion;
	private static Matrix4x4 calibrationMatrix;
    private Vector3 playerShadowOffset = new Vector3(0.02f, -0.2f, -0.2f);
    private Texture playerTexture;
    private float sensitivityMultiplier;
    private float speed;
    private int lifeCount;
	private float milestone_x, milestone_z, playerPosition_y;
	private static Dictionary<string, int> players;

	/// <summary>
	/// Treats the current tilt as neutral. It inverts the rotation from the device's -z axis to the
	/// present reading, so getAccelerometer turns a reading in this pose into one pointing along
	/// -z. The matrix is static, so it persists across scenes.
	/// </summary>
	public static void CalibrateAccelerometer()
	{
		Vector3 accelerator = Input.acceleration;
		Quaternion rotateQuaternion = Quaternion.FromToRotation(new Vector3(0.0f, 0.0f, -1.0f), accelerator);
		calibrationMatrix = Matrix4x4.TRS(Vector3.zero, rotateQuaternion, new Vector3(1.0f, 1.0f, 1.0f)).inverse;
	}
     
	public static Vector3 getAccelerometer(Vector3 accelerator)
	{
		return calibrationMatrix.MultiplyVector(accelerator);
	}

    void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    void Start()
    {
		bloodParticle.SetActive (false);
		// The start position is the respawn point until a Milestone trigger is entered.
		SetReBournPosition ();
		setLifeCountForPlayer ();
		setSpecialBallFlag ();
		AdmobLib.RemoveBanner ();
		AdmobLib.LoadInterstitialAd ();
		extraChancePopup.SetActive (false);
		// The ball's texture is loaded from Resources, using the selected player's number as its
		// name.
		playerTexture = Resources.Load (Constants.SELECTED_PLAYER.ToString ()) as Texture;
		GetComponent<Renderer> ().material.mainTexture = playerTexture;

		// Desktop uses 2000 and other devices use 4500, and FixedUpdate reads this value every
		// step.
		if (SystemInfo.deviceType == DeviceType.Desktop) {
			Constants.BALL_SPEED = 2000;
		} else {
			Constants.BALL_SPEED = 4500;
		}
		AudioListener.pause = false;
		// Gravity is 30 in normal play, 100 inside a hole and 25 after leaving a hole or timeout
		// box.
		Physics.gravity = Vector3.down * 30;
		Constants.IS_SECOND_KEY_COLLECTED = false;
		Constants.IS_KEY_COLLECTED = false;
		playerRigidBody = GetComponent<Rigidbody> ();
    }

    void LateUpdate()
    {
        playerShadow.transform.position = transform.position + playerShadowOffset;
    }

    void FixedUpdate()
    {
		// Reassigned every step, so GameOver setting speed to 0 lasts only until the next step;
		// movement actually stops because the multiplier is 0.
		speed = Constants.BALL_SPEED;

        if (SystemInfo.deviceType == DeviceType.Desktop)
        {
            // For PC
            float moveHorizontal = Input.GetAxis("Horizontal");
            float moveVertical = Input.GetAxis("Vertical");
            Vector3 movement = new Vector3(moveHorizontal, 0, moveVertical);
			// Full right input gives 1 * 2000 * 0.9 * 0.02 = 36 force per step, with the default
			// fixed step of 0.02.
			playerRigidBody.AddForce(movement * speed * Constants.SENSITIVITY_MULTIPLIER * Time.deltaTime);
        }
        else
        {
            // For Mobile
            Vector3 acceleration = getAccelerometer(Input.acceleration);
            // Tilt x steers world x and tilt y steers world z.
            Vector3 vertical = new Vector3(acceleration.x * Constants.SENSITIVITY_MULTIPLIER, 0, acceleration.y * Constants.SENSITIVITY_MULTIPLIER);
			playerRigidBody.AddForce((vertical * speed * Time.deltaTime));
        }

    }

	void OnTriggerEnter(Collider other)
	{
		switch (other.gameObject.tag)
		{
		case "Spike":
			// Remembered so that an extra-chance respawn can re-enable the spike.
			disableObject = other.gameObject;
			other.gameObject.SetActive (false);
			SpikeCollision();
			break;
		case "SpikeCrunch":
			disableObject = other.gameObject;
			other.gameObject.SetActive (false);
			SpikeCollision();
			break;
		case "Spring-Z":
			// Each spring waits half a second and then adds 30 to the velocity along the axis in
			// its name.
			Invoke ("throwBallFromSpringOn_Z_axis", 0.5f);
			break;
		case "Spring-X":
			Invoke ("throwBallFromSpringOn_X_axis", 0.5f);
			break;
		case "SpringMinus-X":
			Invoke ("throwBallFromSpringOnMinus_X_axis", 0.5f);
			break;
		case "Beam":
        case "Laser":
            playerRigidBody.Sleep();
            GameOver(6);
            break;
		case "TimeoutBox":
			GameOver(1);
			break;
		case "Hole":
			Physics.gravity = Vector3.down * 100;
			GameOver(2);
			break;
		case "Bomb":
			GameOver(3);
			break;
		case "Wheel":
			GameOver(5);
			break;
		// Only x and z are kept, so the respawn height is always the height recorded in Start.
		case "Milestone":
			milestone_x = other.gameObject.transform.position.x;
			milestone_z = other.gameObject.transform.position.z;
			break;
		default:
			break;
		}
	}

	void OnTriggerExit(Collider other)
	{
		// This cancels any pending callTimeOut, whichever GameOver call scheduled it.
		if(new string[] {"Hole", "TimeoutBox"}.Contains(other.gameObject.tag))
		{
			Physics.gravity = Vector3.down * 25;
			CancelInvoke ("callTimeOut");
		}
	}

	void SpikeCollision(){
		AudioSource.PlayClipAtPoint(spikeCollide, transform.position);
		playerRigidBody.Sleep();
		bloodParticle.SetActive (true);
		GameOver(4);
	}

	void throwBallFromSpringOn_Z_axis(){
		playerRigidBody.velocity += new Vector3 (0, 0, 30);
	}

	void throwBallFromSpringOn_X_axis(){
		playerRigidBody.velocity += new Vector3 (30, 0, 0);
	}

	void throwBallFromSpringOnMinus_X_axis(){
		playerRigidBody.velocity += new Vector3 (-30, 0, 0);
	}

    /// <summary>
    /// Players 5 and 6 get one and two extra lives, matching the special-ball numbers in
    /// setSpecialBallFlag.
    /// </summary>
    void setLifeCountForPlayer()
    {
		switch (Constants.SELECTED_PLAYER) {
		case 5:
			lifeCount = 1;
			break;
		case 6:
			lifeCount = 2;
			break;
		default:
			lifeCount = 0;
			break;
		}
    }

    /// <summary>
    /// Delays by code: 1 waits 7s, 4 waits 1s, and every other code waits 2s. Codes 4, 6 and the
    /// default (3, 5) zero the multiplier, and only the default sleeps the rigidbody here. Codes 1
    /// and 2 leave steering live.
    /// </summary>
    void GameOver(int deathNumber)
    {
		float delay = 2;
		switch (deathNumber) {
		case 1:
			delay = 7;
			break;
		case 2:
			delay = 2;
			break;
		case 4:
			delay = 1;
			Constants.SENSITIVITY_MULTIPLIER = 0;
			break;
		case 6:
			delay = 2;
			Constants.SENSITIVITY_MULTIPLIER = 0;
			break;
		default:
			playerRigidBody.Sleep();
			Constants.SENSITIVITY_MULTIPLIER = 0;
			break;
		}
        speed = 0;
        Constants.DEATH_IMAGE_NUMBER = deathNumber;
        Invoke("callTimeOut", delay);
    }

	void callTimeOut(){
		// Player 6 starts with 2 lives: the first and second deaths each show the popup, and the
		// third ends the game.
		if (lifeCount > 0 && Constants.IS_SPECIAL_BALL) {
			lifeCount -= 1;
			DoNotOverTheGame ();
		} else {
			CustomController.GameTimeOut ();
		}
	}

	void DoNotOverTheGame()
	{
		// timeScale 0 stops physics and scaled-time Invoke timers while the popup is open.
		Time.timeScale = 0;
		extraChancePopup.SetActive (true);
		pauseButton.SetActive (false);
	}

	public void OnClickYesForExtraChancePopup()
	{
		// Undoes what death handlers turn off, such as the collider that PlayerLaserController
		// disables and the hidden shadow.
		if (this.GetComponent<Renderer>().enabled == false) {
			this.GetComponent<Renderer>().enabled = true;
		}
		this.GetComponent<Collider>().enabled = true;
		extraChancePopup.SetActive (false);
		if (disableObject != null) {
			disableObject.SetActive(true);
			disableObject = null;
		}
		pauseButton.SetActive (true);
		this.gameObject.SetActive(true);
		bloodParticle.SetActive(false);
		playerShadow.gameObject.SetActive(true);
		Constants.DEATH_IMAGE_NUMBER = 0;
		Constants.SENSITIVITY_MULTIPLIER = 0.9f;
		this.transform.position = new Vector3(milestone_x, playerPosition_y, milestone_z);
		Time.timeScale = 1;
		// Wakes the rigidbody that was put to sleep at death, so forces apply again.
		playerRigidBody.WakeUp ();
	}

	public void OnClickNoForExtraChancePopup()
	{
		extraChancePopup.SetActive (false);
		pauseButton.SetActive (true);
		CustomController.GameTimeOut();
	}

	void setSpecialBallFlag()
	{
		if (new int[] { 5, 6 }.Contains (Constants.SELECTED_PLAYER)) {
			Constants.IS_SPECIAL_BALL = true;
		} else {
			Constants.IS_SPECIAL_BALL = false;
		}
	}

	void SetReBournPosition(){
		milestone_x = this.transform.position.x;
		milestone_z = this.transform.position.z;
		playerPosition_y = this.transform.position.y;
	}
}

/// <summary>
/// Holds a player's rate, baught string and name; setValues assigns all three together.
/// </summary>
struct Player{
	public int rate;
	public string baught;
	public string name;
	public void setValues(int playerRate, string playerString, string playerName){
		rate = playerRate;
		baught = playerString;
		name = playerName;
	}
}
