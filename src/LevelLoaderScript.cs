/*
 * Draws a pause button in the top-right corner and pauses when it is pressed or Escape is held.
 * Pausing hides this object, sets timeScale to 0, shows the pause object and pauses audio.
 */
using UnityEngine;
public class LevelLoaderScript: MonoBehaviour
{
	public Texture2D pauseMenuBg;
	public Texture2D pauseImage;
	public Texture2D nextImage;
	public Texture2D prevImage;
	public GameObject pause;

	float buttonPosWidth;
	float buttonSizeHeight;
	float buttonSizeWidth;
	float width;
	float height;
	/// <summary>
	/// The blank GUIStyle draws only the image, without the default button frame.
	/// </summary>
	private GUIStyle gs = new GUIStyle ();

	void Start ()
	{
		width = Screen.width;
		height = Screen.height;
		// The button is a tenth of the screen each way. A 1920x1080 screen gives 192x108 at x
		// 1728. The size is fixed at Start.
		buttonSizeHeight = 0.1f * height;
		buttonSizeWidth = 0.1f * width;
		buttonPosWidth = width - buttonSizeWidth;
	}

	void Update ()
	{
		if (Input.GetKey (KeyCode.Escape)) {
			this.gameObject.SetActive (false);
			Time.timeScale = 0;
			pause.SetActive (true);
			AudioListener.pause = true;
		}
	}

	void OnGUI ()
	{
		if (GUI.Button (new Rect (buttonPosWidth, 0, buttonSizeWidth, buttonSizeHeight), pauseImage, gs)) {
			this.gameObject.SetActive (false);
			Time.timeScale = 0;
			pause.SetActive (true);
			AudioListener.pause = true;
		}

	}
}
