// Plain stand-in for the Unity engine's built-in components. Nothing is drawn, heard, simulated or
// navigated: each keeps the values the scripts set, for the host to read.
namespace UnityEngine
{
	public class Rigidbody : Component {
		public float drag;
		public bool isKinematic;
		public Vector3 velocity;

		// One physics step of 0.02 s on a mass of 1; a kinematic body does not move.
		public void AddForce (Vector3 force) {
			if (!isKinematic) {
				velocity = velocity + force * 0.02f;
			}
		}
	}

	public class Collider : Component {
	}

	public class BoxCollider : Collider {
	}

	public class Animation : Behaviour {
	}

	public class AnimationClip : Object {
	}

	public class Animator : Behaviour {
		public string state;
		public string trigger;

		public void Play (string stateName) {
			state = stateName;
		}

		public void SetTrigger (string triggerName) {
			trigger = triggerName;
		}
	}

	public class AudioSource : Behaviour {
		public float pitch = 1;
	}

	public class Light : Behaviour {
		public float intensity = 1;
	}

	public class Canvas : Behaviour {
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour {
		public float fillAmount = 1;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Text : Behaviour {
		public string text = "";
	}
}

namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour {
		public float speed;
		public Vector3 destination;

		public bool SetDestination (Vector3 target) {
			destination = target;
			return true;
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction ();

	public class UnityEvent {
		UnityAction calls;

		public void AddListener (UnityAction call) {
			calls += call;
		}

		public void Invoke () {
			if (calls != null) {
				calls();
			}
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour {
		protected virtual void Start () {
		}

		public virtual bool IsActive () {
			return isActiveAndEnabled;
		}
	}

	public interface IPointerDownHandler {
		void OnPointerDown (PointerEventData eventData);
	}

	public class PointerEventData {
		public enum InputButton {
			Left,
			Right,
			Middle
		}

		public InputButton button;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager {
		public static string activeScene;
		public static event System.Action<string> sceneLoaded;

		/// <summary>
		/// Destroys every object of the scene, makes the named scene the active one and tells the
		/// host to build it.
		/// </summary>
		public static void LoadScene (string sceneName) {
			foreach (GameObject g in Loop.objects.ToArray()) {
				Object.Destroy(g);
			}
			activeScene = sceneName;
			if (sceneLoaded != null) {
				sceneLoaded(sceneName);
			}
		}
	}
}
