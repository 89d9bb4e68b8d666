// Stand-in for the Unity engine's scene manager (UnityEngine.SceneManagement). Scene files are not here: a
// load raises sceneLoaded, and the host builds the scene's objects there.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
	}

	public static class SceneManager
	{
		/// <summary>The host builds the scene's objects here; objects made meanwhile belong to it.</summary>
		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		static readonly List<Scene> loaded = new List<Scene> ();
		static readonly List<AsyncOperation> pending = new List<AsyncOperation> ();
		static Scene active;
		static Scene? building;

		public static Scene GetActiveScene () { return active; }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadScene (int sceneBuildIndex) { LoadScene (Engine.Scenes [sceneBuildIndex]); }

		public static void LoadScene (string sceneName) { LoadSceneAsync (sceneName, LoadSceneMode.Single); }

		/// <summary>In Single mode the operation holds at progress 0.9 until allowSceneActivation.</summary>
		public static AsyncOperation LoadSceneAsync (string sceneName, LoadSceneMode mode)
		{
			int index = Array.IndexOf (Engine.Scenes, sceneName);
			if (index < 0)
				throw new ArgumentException ("Scene '" + sceneName + "' is not in the build list");
			AsyncOperation operation = new AsyncOperation { scene = new Scene { name = sceneName, buildIndex = index }, mode = mode };
			pending.Add (operation);
			return operation;
		}

		public static bool UnloadScene (string sceneName)
		{
			Scene scene = loaded.FirstOrDefault (s => s.name == sceneName);
			DestroyObjects (s => s.Equals (scene));
			loaded.Remove (scene);
			if (active.Equals (scene))
				active = loaded.LastOrDefault ();
			return true;
		}

		internal static Scene Owner () { return building ?? active; }

		/// <summary>The end of the frame: runs the loads that may go on.</summary>
		internal static void Process ()
		{
			foreach (AsyncOperation operation in pending.ToArray ()) {
				if (!operation.allowSceneActivation) {
					operation.progress = 0.9f;
					continue;
				}
				pending.Remove (operation);
				if (operation.mode == LoadSceneMode.Single) {
					DestroyObjects (loaded.Contains);
					loaded.Clear ();
					active = operation.scene;
				}
				loaded.Add (operation.scene);
				building = operation.scene;
				try {
					sceneLoaded?.Invoke (operation.scene, operation.mode);
				} finally {
					building = null;
				}
				operation.progress = 1;
				operation.isDone = true;
			}
		}

		static void DestroyObjects (Predicate<Scene> inScene)
		{
			foreach (GameObject o in Engine.objects.ToArray ())
				if (inScene (o.scene))
					Object.Destroy (o);
		}

		internal static void Reset ()
		{
			loaded.Clear ();
			pending.Clear ();
			active = new Scene ();
			sceneLoaded = null;
		}
	}
}
