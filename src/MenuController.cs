/*
 * Draws the start menu with immediate-mode GUI. Start caches the screen size once, sizes the
 * buttons as fractions of it and stretches the menu texture over the full screen. OnGUI redraws
 * five image buttons every frame: play goes through the loading screen, the shop loads directly
 * through SceneController, and help, share and credits only log.
 */
using UnityEngine;

public class MenuController : MonoBehaviour
{
    public GUITexture menuScreen;
    public Texture2D playImage;
	public Texture2D fbImage;
	public Texture2D helpImage;
	public Texture2D shopImage;
	public Texture2D creditImage;
    private float width;
    private float height;
    private float playbuttonSizeHeight;
    private float playbuttonSizeWidth;
    private float buttonSizeWidth;
    private float buttonSizeHeight;
    private GUIStyle gs = new GUIStyle();

    void Start()
    {
        // The size is read once, so a later resolution or orientation change is not picked up by
        // the button layout.
        width = Screen.width;
        height = Screen.height;
        playbuttonSizeHeight = 0.4f * height;
        playbuttonSizeWidth = 0.4f * width;
        buttonSizeHeight = 0.2f * height;
        buttonSizeWidth = 0.2f * width;
        // Zero scale lets pixelInset alone set the GUITexture's size in screen pixels.
        menuScreen.transform.localScale = Vector3.zero;
        menuScreen.pixelInset = new Rect(0, 0, width, height);
    }

    void OnGUI()
    {
        // On a 1920x1080 screen, play sits at (729.6, 378) and measures 768x432. The other four
        // buttons sit along the bottom at 0.77 of the height.
        if (GUI.Button(new Rect(width - 0.62f * width, height - 0.65f * height, playbuttonSizeWidth, playbuttonSizeHeight), playImage, gs))
        {
			LoadingScreenManager.LoadScene ("3_LevelSelect");
        }
		
		if (GUI.Button(new Rect(0, height - 0.23f * height, buttonSizeWidth, buttonSizeHeight), shopImage, gs))
		{
			SceneController.LoadScene ("5_CoinShop");
		}
		
		if (GUI.Button(new Rect(width - 0.85f * width, height - 0.23f * height, buttonSizeWidth, buttonSizeHeight), helpImage, gs))
		{
			Debug.Log("Touch for Help");
		}

		if (GUI.Button(new Rect(width - 0.275f * width, height - 0.23f * height, buttonSizeWidth, buttonSizeHeight), fbImage, gs))
		{
			Debug.Log("Touch to Share on FB");
		}

		if (GUI.Button(new Rect(width - 0.125f * width, height - 0.23f * height, buttonSizeWidth, buttonSizeHeight), creditImage, gs))
		{
			Debug.Log("Touch to See Credits");
		}
    }
}
