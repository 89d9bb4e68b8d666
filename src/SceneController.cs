/*
 * Static wrappers that hand a scene name or build index to SceneManager and return the active
 * scene's name.
 */
using UnityEngine.SceneManagement;

public class SceneController
{
	public static void LoadScene(string sceneName)
	{
		SceneManager.LoadScene (sceneName);
	}

	public static void LoadScene(int sceneIndex)
	{
		SceneManager.LoadScene (sceneIndex);
	}

	public static string GetActiveSceneName()
	{
		return SceneManager.GetActiveScene ().name;
	}
}
