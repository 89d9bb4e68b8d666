/*
 * Button handlers for the pause menu. Every handler that leaves the menu calls resumeGame, which
 * sets timeScale back to 1, unpauses audio and hides this menu's own object. Calibrate only
 * re-zeroes the accelerometer and leaves the menu open.
 */
using UnityEngine;

public class PauseMenuController : MonoBehaviour
{
    public GameObject levelLoader;

    public void OnClickResumeButton()
    {
        levelLoader.SetActive(true);
        AudioListener.pause = false;
        resumeGame();
    }

    public void OnClickRestartButton()
    {
        SceneController.LoadScene (Constants.CURRENT_LEVEL_INDEX);
        AudioListener.pause = false;
        resumeGame();
    }

    public void OnClickLevelsButton()
    {
        resumeGame();
        SceneController.LoadScene("3_LevelSelect");
    }

    public void OnClickMenuButton()
    {
        resumeGame();
        SceneController.LoadScene("2_StartMenu");
    }

    /// <summary>
    /// Restoring timeScale matters before a scene load, because the new scene would otherwise start
    /// frozen.
    /// </summary>
    void resumeGame()
    {
        Time.timeScale = 1;
        gameObject.SetActive(false);
        AudioListener.pause = false;
    }

    public void OnClickCalibrateButton()
    {
        PlayerController.CalibrateAccelerometer();
    }
}
