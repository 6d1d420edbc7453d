// Plain stand-in for the Unity engine's objects: Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform, with only the members the scripts and the host call.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		// A destroyed object reads as null and as false, as in Unity.
		public static implicit operator bool (Object o) {
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static bool operator == (Object a, Object b) {
			if (!a || !b) {
				return !a && !b;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}

		/// <summary>
		/// Destruction happens at once here: children, components and the object are flagged,
		/// unlinked and dropped from the loop, and coroutines are pruned. Unity's Destroy waits
		/// until the end of the current frame.
		/// </summary>
		public static void Destroy (Object o) {
			if (!o) {
				return;
			}
			GameObject g = o as GameObject;
			if (g != null) {
				foreach (Transform child in g.transform.children.ToArray()) {
					Destroy(child.gameObject);
				}
				foreach (Component c in g.components) {
					c.destroyed = true;
				}
				g.transform.parent = null;
				Loop.objects.Remove(g);
			} else {
				((Component)o).gameObject.components.Remove((Component)o);
			}
			o.destroyed = true;
			Loop.Prune();
		}

		/// <summary>
		/// Copies the GameObject tree with its components. References inside the tree point at the
		/// copies; references outside it stay.
		/// </summary>
		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copy = original.Copy(null, copies);
			// Only the root is moved here; children keep their copied absolute positions. In
			// Unity, children follow their parent to the new place.
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Object o in copies.Values) {
				if (!(o is Component)) {
					continue;
				}
				for (System.Type t = o.GetType(); t != typeof(Component); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						Object value = f.GetValue(o) as Object;
						if (!ReferenceEquals(value, null) && copies.ContainsKey(value)) {
							f.SetValue(o, copies[value]);
						}
					}
				}
			}
			return copy;
		}

		internal Object Clone () {
			return (Object)MemberwiseClone();
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		bool active = true;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Loop.objects.Add(this);
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			active = value;
			Loop.Prune();
		}

		/// <summary>
		/// The new component's Awake waits for the next Loop.Frame here. Unity calls Awake during
		/// AddComponent when the object is active.
		/// </summary>
		public T AddComponent<T> () where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T> () where T : class {
			foreach (Component c in components) {
				if (c is T) {
					return c as T;
				}
			}
			return null;
		}

		/// <summary>
		/// Calls the named method on every MonoBehaviour of an active object, private ones too.
		/// </summary>
		public void SendMessage (string method, object value) {
			if (!activeInHierarchy) {
				return;
			}
			// A method that no component defines is skipped silently here. Unity's SendMessage by
			// default logs an error when no receiver is found.
			foreach (Component c in components.ToArray()) {
				if (c is MonoBehaviour) {
					((MonoBehaviour)c).Call(method, value);
				}
			}
		}

		internal GameObject Copy (Transform parent, Dictionary<Object, Object> copies) {
			GameObject copy = new GameObject(name);
			copy.tag = tag;
			copy.active = active;
			copy.transform.parent = parent;
			copy.transform.position = transform.position;
			copy.transform.rotation = transform.rotation;
			copies[this] = copy;
			copies[transform] = copy.transform;
			foreach (Component c in components) {
				if (c != transform) {
					Component k = (Component)c.Clone();
					k.gameObject = copy;
					if (k is MonoBehaviour) {
						((MonoBehaviour)k).awoken = false;
						((MonoBehaviour)k).started = false;
					}
					copy.components.Add(k);
					copies[c] = k;
				}
			}
			foreach (Transform child in transform.children) {
				child.gameObject.Copy(copy.transform, copies);
			}
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T> () where T : class {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;

		public bool isActiveAndEnabled {
			get { return enabled && gameObject.activeInHierarchy; }
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;

		public static void print (object message) {
			System.Console.WriteLine(message);
		}

		public void StartCoroutine (string method) {
			StartCoroutine((IEnumerator)GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null));
		}

		public void StartCoroutine (IEnumerator routine) {
			Loop.Start(this, routine, false);
		}

		/// <summary>
		/// Calls the method after the given seconds of unscaled time, so buttons still answer while
		/// the game is paused.
		/// </summary>
		public void Invoke (string method, float seconds) {
			// Unity's Invoke follows scaled time, so with timeScale at 0 it would not fire. This
			// stub fires it anyway.
			Loop.Start(this, Later(method, seconds), true);
		}

		IEnumerator Later (string method, float seconds) {
			yield return new WaitForSeconds(seconds);
			Call(method);
		}

		internal void Call (string method, params object[] values) {
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) {
				m.Invoke(this, values);
			}
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		internal List<Transform> children = new List<Transform>();
		Transform up;

		public Transform parent {
			get { return up; }
			set {
				if (up != null) {
					up.children.Remove(this);
				}
				up = value;
				if (up != null) {
					up.children.Add(this);
				}
			}
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild (int index) {
			return children[index];
		}

		public Vector3 forward {
			get { return rotation * Vector3.forward; }
		}

		/// <summary>
		/// Only direct children are matched, by exact name. Unity's Transform.Find also accepts a
		/// slash-separated path to reach deeper children.
		/// </summary>
		public Transform Find (string childName) {
			foreach (Transform child in children) {
				if (child.name == childName) {
					return child;
				}
			}
			return null;
		}

		public void Rotate (Vector3 eulers) {
			rotation = rotation * Quaternion.Euler(eulers);
		}

		public void Rotate (Vector3 eulers, Space relativeTo) {
			if (relativeTo == Space.World) {
				rotation = Quaternion.Euler(eulers) * rotation;
			} else {
				Rotate(eulers);
			}
		}

		public void Rotate (float x, float y, float z) {
			Rotate(new Vector3(x, y, z));
		}
	}
}
