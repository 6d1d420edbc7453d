// Plain stand-in for the Unity engine's player loop and clock: Awake, Start, Update, then the
// coroutines and Invoke calls that are due. The host calls Frame once a frame.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Loop {
		internal static List<GameObject> objects = new List<GameObject>();
		static List<Routine> routines = new List<Routine>();

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public bool unscaled;
			public float due;
		}

		public static void Frame (float seconds) {
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.unscaledTime += seconds;
			foreach (MonoBehaviour b in Live()) {
				if (!b.awoken) {
					b.awoken = true;
					b.Call("Awake");
				}
			}
			foreach (MonoBehaviour b in Live()) {
				if (b.enabled && !b.started) {
					b.started = true;
					b.Call("Start");
				}
			}
			foreach (MonoBehaviour b in Live()) {
				if (b.started && b.isActiveAndEnabled) {
					b.Call("Update");
				}
			}
			foreach (Routine r in routines.ToArray()) {
				if (routines.Contains(r) && (r.unscaled ? Time.unscaledTime : Time.time) + 0.0001f >= r.due) {
					Step(r);
				}
			}
		}

		static List<MonoBehaviour> Live () {
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (GameObject g in objects.ToArray()) {
				if (g.activeInHierarchy) {
					foreach (Component c in g.components.ToArray()) {
						if (c is MonoBehaviour && !c.destroyed) {
							live.Add((MonoBehaviour)c);
						}
					}
				}
			}
			return live;
		}

		/// <summary>
		/// Runs the coroutine at once to its first yield.
		/// </summary>
		internal static void Start (MonoBehaviour owner, IEnumerator body, bool unscaled) {
			Routine r = new Routine();
			r.owner = owner;
			r.body = body;
			r.unscaled = unscaled;
			routines.Add(r);
			Step(r);
		}

		static void Step (Routine r) {
			if (!r.body.MoveNext()) {
				routines.Remove(r);
				return;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.due = (r.unscaled ? Time.unscaledTime : Time.time) + (wait != null ? wait.seconds : 0);
		}

		/// <summary>
		/// Stops the coroutines of destroyed or inactive objects.
		/// </summary>
		internal static void Prune () {
			routines.RemoveAll(r => r.owner.destroyed || !r.owner.gameObject.activeInHierarchy);
		}
	}

	public static class Time {
		public static float deltaTime;
		public static float timeScale = 1;
		public static float time;
		public static float unscaledTime;
	}
}
