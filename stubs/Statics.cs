// Stand-in for the Unity engine's static services (UnityEngine), written for this project's scripts: only
// the members they use. Input, Screen and SystemInfo take the host's settings.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Each frame lasts 0.02 s of scaled time.</summary>
	public static class Time
	{
		internal static double now;
		public static float timeScale = 1;

		public static float time { get { return (float)now; } }
		public static float deltaTime { get { return 0.02f * timeScale; } }
		public static float fixedDeltaTime { get { return 0.02f; } }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float> ();

		public static Vector3 acceleration { get; set; }
		public static Vector3 mousePosition { get; set; }

		public static bool GetKey (KeyCode key) { return keys.Contains (key); }
		public static float GetAxis (string axisName) { return axes.TryGetValue (axisName, out float value) ? value : 0; }
		public static bool GetMouseButtonUp (int button) { return button == 0 && Engine.mouseUp; }

		/// <summary>The host's part: the player holds or releases a key.</summary>
		public static void SetKey (KeyCode key, bool held)
		{
			if (held)
				keys.Add (key);
			else
				keys.Remove (key);
		}

		/// <summary>The host's part: the player's axis input, -1 to 1.</summary>
		public static void SetAxis (string axisName, float value) { axes [axisName] = value; }

		internal static void Reset ()
		{
			keys.Clear ();
			axes.Clear ();
			acceleration = Vector3.zero;
			mousePosition = Vector3.zero;
		}
	}

	public static class Screen
	{
		public static int width = 1920;
		public static int height = 1080;
		public static int sleepTimeout;
	}

	public static class SystemInfo
	{
		public static DeviceType deviceType = DeviceType.Desktop;
	}

	public static class Application
	{
		public static ThreadPriority backgroundLoadingPriority = ThreadPriority.Normal;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3 (0, -9.81f, 0);

		/// <summary>The nearest active object with an enabled Collider whose box (centre position, size
		/// localScale) the ray crosses within maxDistance.</summary>
		public static bool Raycast (Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit ();
			float nearest = float.MaxValue;
			foreach (GameObject o in Engine.objects) {
				Collider collider = o.GetComponent<Collider> ();
				if (!o.activeSelf || collider == null || !collider.enabled)
					continue;
				float near = 0, far = maxDistance;
				Vector3 centre = o.transform.position, size = o.transform.localScale;
				float[] origin = { ray.origin.x, ray.origin.y, ray.origin.z }, direction = { ray.direction.x, ray.direction.y, ray.direction.z };
				float[] low = { centre.x - Math.Abs (size.x) / 2, centre.y - Math.Abs (size.y) / 2, centre.z - Math.Abs (size.z) / 2 };
				float[] high = { centre.x + Math.Abs (size.x) / 2, centre.y + Math.Abs (size.y) / 2, centre.z + Math.Abs (size.z) / 2 };
				for (int axis = 0; axis < 3 && near <= far; axis++) {
					if (direction [axis] == 0) {
						if (origin [axis] < low [axis] || origin [axis] > high [axis])
							far = -1;
						continue;
					}
					float t1 = (low [axis] - origin [axis]) / direction [axis], t2 = (high [axis] - origin [axis]) / direction [axis];
					near = Math.Max (near, Math.Min (t1, t2));
					far = Math.Min (far, Math.Max (t1, t2));
				}
				if (near <= far && near < nearest) {
					nearest = near;
					hit.transform = o.transform;
				}
			}
			return hit.transform != null;
		}
	}

	public static class GUI
	{
		/// <summary>True in the frame whose mouse-up lies inside the rect, for the first button that holds it,
		/// which uses the click; GUI y counts from the top.</summary>
		public static bool Button (Rect position, Texture image, GUIStyle style)
		{
			bool clicked = Engine.mouseUp && position.Contains (new Vector3 (Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0));
			if (clicked)
				Engine.mouseUp = false;
			return clicked;
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		public static int GetInt (string key) { return values.TryGetValue (key, out object value) && value is int i ? i : 0; }
		public static float GetFloat (string key) { return values.TryGetValue (key, out object value) && value is float f ? f : 0; }
		public static void SetInt (string key, int value) { values [key] = value; }
		public static void SetFloat (string key, float value) { values [key] = value; }
		public static bool HasKey (string key) { return values.ContainsKey (key); }
		public static void DeleteAll () { values.Clear (); }
	}
}
