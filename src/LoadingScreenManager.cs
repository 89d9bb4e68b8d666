/*
 * Loads a scene behind a loading screen in two hops. The static LoadScene stores the target name
 * in a static field and switches to the loading scene by build index. When that scene starts, this
 * component's Start reads the stored name and runs LoadAsync. LoadAsync shows text, starts the
 * async load, polls DoneLoading every frame and waits waitOnLoadEnd seconds. It then either
 * unloads the loading scene (additive mode) or releases the held-back single-mode load. Update
 * pulses the text's alpha the whole time.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingScreenManager : MonoBehaviour
{
	private static int loadingSceneIndex = 37;

	[Header("Loading Visuals")]
	public Text loadingText;

	[Header("Timing Settings")]
	public float waitOnLoadEnd = 0.25f;

	[Header("Loading Settings")]
	public LoadSceneMode loadSceneMode;

	public ThreadPriority loadThreadPriority;

	[Header("Other")]
	public AudioListener audioListener;

	private AsyncOperation operation;

	private Scene currentScene;

	public static string sceneToLoad;

	/// <summary>
	/// sceneToLoad must be set before the loading scene starts, because Start reads it only once.
	/// </summary>
	public static void LoadScene(string sceneName)
	{
		Application.backgroundLoadingPriority = ThreadPriority.High;
		LoadingScreenManager.sceneToLoad = sceneName;
		SceneManager.LoadScene(loadingSceneIndex);
	}

	private void Start()
	{
		currentScene = SceneManager.GetActiveScene();
		StartCoroutine(LoadAsync(LoadingScreenManager.sceneToLoad));
	}

	private IEnumerator LoadAsync(string sceneName)
	{
		ShowLoadingVisuals();
		// Waiting one frame gives the loading text a chance to draw before the async load begins.
		yield return null;
		StartOperation(sceneName);
		float lastProgress = 0f;
		while (!DoneLoading())
		{
			yield return null;
			// lastProgress only tracks changes in the reported progress; nothing else reads it.
			if (!Mathf.Approximately(operation.progress, lastProgress))
			{
				lastProgress = operation.progress;
			}
		}
		if (loadSceneMode == LoadSceneMode.Additive)
		{
			audioListener.enabled = false;
		}
		yield return new WaitForSeconds(waitOnLoadEnd);
		if (loadSceneMode == LoadSceneMode.Additive)
		{
			SceneManager.UnloadScene(currentScene.name);
			yield break;
		}
		operation.allowSceneActivation = true;
	}

	private void StartOperation(string sceneName)
	{
		Application.backgroundLoadingPriority = loadThreadPriority;
		operation = SceneManager.LoadSceneAsync(sceneName, loadSceneMode);
		if (loadSceneMode == LoadSceneMode.Single)
		{
			// With activation held back, Unity stops progress at 0.9, which is why DoneLoading
			// treats 0.9 as finished in single mode.
			operation.allowSceneActivation = false;
		}
	}

	private bool DoneLoading()
	{
		if (loadSceneMode == LoadSceneMode.Additive && operation.isDone)
		{
			return true;
		}
		if (loadSceneMode == LoadSceneMode.Single && operation.progress >= 0.9f)
		{
			return true;
		}
		return false;
	}

	private void ShowLoadingVisuals()
	{
		loadingText.text = "LOADING...";
	}

	private void Update()
	{
		// PingPong over Time.time moves alpha 0 to 1 and back over two seconds, e.g. at t = 1.5
		// the alpha is 0.5.
		loadingText.color = new Color(loadingText.color.r, loadingText.color.g, loadingText.color.b, Mathf.PingPong(Time.time, 1f));
	}
}
