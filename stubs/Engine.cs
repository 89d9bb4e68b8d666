// Stand-in for the Unity engine's player loop: the host's part, which the example and the tests drive in
// place of the Unity editor or player. Not part of Unity's API.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>The build list: the scene name at each build index.</summary>
		public static string[] Scenes = new string[0];

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Invocation> invokes = new List<Invocation> ();
		internal static readonly List<Routine> routines = new List<Routine> ();
		internal static bool mouseUp;
		static Vector3? click;
		static int frameCount;

		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public double due;
		}

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			double resumeAt;
			int resumeAfterFrame;

			/// <summary>Runs to the next yield; false once the coroutine has ended.</summary>
			public bool Step ()
			{
				if (!body.MoveNext ())
					return false;
				WaitForSeconds wait = body.Current as WaitForSeconds;
				resumeAt = wait == null ? 0 : Time.now + wait.seconds;
				resumeAfterFrame = frameCount;
				return true;
			}

			public bool Due { get { return frameCount > resumeAfterFrame && Time.now >= resumeAt - 1e-6; } }
		}

		/// <summary>Runs frames of 0.02 s: Awake then Start, FixedUpdate and rigidbody motion (while time runs), Update,
		/// due invokes and coroutines, LateUpdate, OnGUI, then a pending scene load.</summary>
		public static void Frame (int count = 1)
		{
			for (int n = 0; n < count; n++) {
				frameCount++;
				Time.now += Time.deltaTime;
				mouseUp = click.HasValue;
				if (click.HasValue)
					Input.mousePosition = click.Value;
				click = null;
				foreach (MonoBehaviour behaviour in Behaviours ())
					if (!behaviour.started && behaviour.isActiveAndEnabled) {
						behaviour.started = true;
						behaviour.Call ("Awake");
						behaviour.Call ("Start");
					}
				if (Time.timeScale > 0) {
					Send ("FixedUpdate");
					foreach (GameObject o in objects.ToArray ()) {
						Rigidbody body = o.GetComponent<Rigidbody> ();
						if (o.activeSelf && body != null)
							o.transform.position += body.velocity * Time.fixedDeltaTime;
					}
				}
				Send ("Update");
				foreach (Invocation invocation in invokes.ToArray ())
					if (invocation.due <= Time.now + 1e-6 && invokes.Remove (invocation))
						invocation.owner.Call (invocation.method);
				foreach (Routine routine in routines.ToArray ())
					if (routine.Due && routines.Contains (routine) && !routine.Step ())
						routines.Remove (routine);
				Send ("LateUpdate");
				Send ("OnGUI");
				SceneManager.Process ();
				mouseUp = false;
			}
		}

		static MonoBehaviour[] Behaviours ()
		{
			return objects.ToArray ().SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToArray ();
		}

		static void Send (string message)
		{
			foreach (MonoBehaviour behaviour in Behaviours ())
				if (behaviour.started && behaviour.isActiveAndEnabled)
					behaviour.Call (message);
		}

		/// <summary>The mouse is released at this screen point in the next frame.</summary>
		public static void Click (Vector3 point) { click = point; }

		/// <summary>A physics contact begins between two active objects with enabled colliders.</summary>
		public static void Touch (GameObject a, GameObject b) { Contact (a, b, "OnTriggerEnter"); }

		public static void Leave (GameObject a, GameObject b) { Contact (a, b, "OnTriggerExit"); }

		static void Contact (GameObject a, GameObject b, string message)
		{
			Collider first = a.GetComponent<Collider> (), second = b.GetComponent<Collider> ();
			if (!a.activeSelf || !b.activeSelf || first == null || second == null || !first.enabled || !second.enabled)
				return;
			a.SendMessage (message, second);
			b.SendMessage (message, first);
		}

		/// <summary>No objects, no scenes loaded; time, input and audio pause as at start.</summary>
		public static void Reset ()
		{
			foreach (GameObject o in objects)
				o.destroyed = true;
			objects.Clear ();
			invokes.Clear ();
			routines.Clear ();
			SceneManager.Reset ();
			Time.now = 0;
			Time.timeScale = 1;
			Input.Reset ();
			click = null;
			AudioListener.pause = false;
		}
	}
}
