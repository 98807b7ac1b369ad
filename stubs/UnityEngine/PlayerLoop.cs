// Stand-in for the Unity engine's player loop: it holds the scene's live objects and runs their
// messages frame by frame, with the input that the host (the example or a test) gives each frame.
// See README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		/// <summary>
		/// Seconds of unscaled time per frame.
		/// </summary>
		public const float step = 0.02f;
		/// <summary>
		/// Everything that Debug.Log was given.
		/// </summary>
		public static List<string> log = new List<string>();
		/// <summary>
		/// Set by Application.Quit: the host stops.
		/// </summary>
		public static bool quit;
		internal static List<GameObject> objects = new List<GameObject>();
		static List<Routine> routines = new List<Routine>();
		static int frame;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public float resumeAt;
		}

		/// <summary>
		/// One frame: Start where due, Update, coroutines, OnGUI, then time advances.
		/// </summary>
		public static void Frame() {
			frame++;
			Time.deltaTime = step * Time.timeScale;
			foreach (MonoBehaviour behaviour in Behaviours()) {
				if (!behaviour.started) {
					behaviour.started = true;
					Send(behaviour, "Start", null);
				}
			}
			foreach (MonoBehaviour behaviour in Behaviours()) {
				if (behaviour.started) {
					Send(behaviour, "Update", null);
				}
			}
			foreach (Routine routine in routines.ToArray()) {
				if (routine.frame < frame && Time.time >= routine.resumeAt && !(routine.body.Current is WWW && !((WWW)routine.body.Current).isDone)) {
					Advance(routine);
				}
			}
			GUI.record.Clear();
			GUI.click = Input.click;
			foreach (MonoBehaviour behaviour in Behaviours()) {
				if (behaviour.started) {
					Send(behaviour, "OnGUI", null);
				}
			}
			Time.time += step * Time.timeScale;
			Input.click = null;
			Input.key = KeyCode.None;
			Input.touch = null;
		}

		public static void Click(float x, float y) {
			Input.click = new Vector2(x, y);
			Frame();
		}

		public static void Press(KeyCode key) {
			Input.key = key;
			Frame();
		}

		/// <summary>
		/// One touch, in screen pixels with y counting up from the bottom, as a device gives it.
		/// </summary>
		public static void Touch(TouchPhase phase, float x, float y, float deltaX, float deltaY) {
			Input.touch = new Touch { phase = phase, position = new Vector2(x, y), deltaPosition = new Vector2(deltaX, deltaY) };
			Frame();
		}

		/// <summary>
		/// The application goes to the background (true) or comes back (false).
		/// </summary>
		public static void Pause(bool paused) {
			foreach (MonoBehaviour behaviour in Behaviours()) {
				Send(behaviour, "OnApplicationPause", paused);
			}
		}

		/// <summary>
		/// The enabled behaviours of the live objects.
		/// </summary>
		static List<MonoBehaviour> Behaviours() {
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject gameObject in objects.ToArray()) {
				foreach (Component component in gameObject.components) {
					MonoBehaviour behaviour = component as MonoBehaviour;
					if (behaviour != null && behaviour.enabled) {
						behaviours.Add(behaviour);
					}
				}
			}
			return behaviours;
		}

		/// <summary>
		/// Calls the message on the behaviour where it has it; an exception is logged, as Unity does.
		/// </summary>
		internal static void Send(MonoBehaviour behaviour, string message, object value) {
			MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (behaviour.destroyed || method == null) {
				return;
			}
			try {
				method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new object[] { value });
			} catch (TargetInvocationException exception) {
				Debug.Log(exception.InnerException);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body) {
			Routine routine = new Routine { owner = owner, body = body };
			routines.Add(routine);
			Advance(routine);
			return new Coroutine();
		}

		/// <summary>
		/// Runs the routine to its next yield: null waits a frame, WaitForSeconds that much scaled
		/// time, WWW until it is done.
		/// </summary>
		static void Advance(Routine routine) {
			try {
				if (routine.owner.destroyed || !routine.body.MoveNext()) {
					routines.Remove(routine);
					return;
				}
			} catch (Exception exception) {
				routines.Remove(routine);
				Debug.Log(exception);
				return;
			}
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.frame = frame;
			routine.resumeAt = wait == null ? 0 : Time.time + wait.seconds;
		}
	}
}
