// Stand-in for the Unity engine (not Unity itself): the scene, its objects and components, as far
// as the game's scripts and the example host use them.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;

		public override string ToString () {
			return name + " (" + GetType ().FullName + ")";
		}

		/// <summary>
		/// A copy named "name(Clone)" with the same tag, position, scale and rotation, each
		/// component copied with its field values and pointed at the copy, children copied too.
		/// </summary>
		public static Object Instantiate (Object original) {
			GameObject copy = GameObject.Copy ((GameObject)original);
			copy.name = original.name + "(Clone)";
			return copy;
		}

		/// <summary>
		/// Takes the object and its children out of the scene. The host makes a prefab the same way.
		/// </summary>
		public static void DestroyObject (Object obj) {
			GameObject go = obj as GameObject;
			if (go == null) return;
			GameObject.scene.Remove (go);
			foreach (Transform child in go.transform.children) {
				DestroyObject (child.gameObject);
			}
		}

		/// <summary>
		/// The scene's GameObjects, or the components of the type on them.
		/// </summary>
		public static Object[] FindObjectsOfType (Type type) {
			List<Object> found = new List<Object> ();
			foreach (GameObject go in GameObject.scene) {
				if (type.IsInstanceOfType (go)) found.Add (go);
				foreach (Component c in go.components) {
					if (type.IsInstanceOfType (c)) found.Add (c);
				}
			}
			return found.ToArray ();
		}
	}

	public enum SendMessageOptions {
		DontRequireReceiver
	}

	public class GameObject : Object {
		internal static List<GameObject> scene = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		public string tag = "Untagged";
		public Transform transform;

		public GameObject () : this ("New Game Object") {
		}

		public GameObject (string name) {
			this.name = name;
			transform = new Transform ();
			transform.gameObject = this;
			scene.Add (this);
		}

		internal static GameObject Copy (GameObject src) {
			GameObject go = new GameObject (src.name);
			go.tag = src.tag;
			go.transform.position = src.transform.position;
			go.transform.localScale = src.transform.localScale;
			go.transform.eulerAngles = src.transform.eulerAngles;
			foreach (Component c in src.components) {
				Component copy = c.Copy ();
				copy.gameObject = go;
				go.components.Add (copy);
			}
			foreach (Transform child in src.transform.children) {
				Copy (child.gameObject).transform.parent = go.transform;
			}
			return go;
		}

		/// <summary>
		/// The component type is found by name among the loaded assemblies: global namespace first,
		/// then UnityEngine.
		/// </summary>
		public Component AddComponent (string className) {
			Type type = null;
			foreach (string full in new string[] { className, "UnityEngine." + className }) {
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies ()) {
					type = type ?? a.GetType (full);
				}
			}
			Component c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public Component GetComponent (string type) {
			return components.Find (c => c.GetType ().Name == type);
		}

		public Renderer renderer {
			get { return (Renderer)components.Find (c => c is Renderer); }
		}

		public AudioSource audio {
			get { return (AudioSource)components.Find (c => c is AudioSource); }
		}

		/// <summary>
		/// Calls the method of that name, private or public, on each MonoBehaviour of a scene object.
		/// </summary>
		public void SendMessage (string methodName, object value, SendMessageOptions options) {
			if (!scene.Contains (this)) return;
			foreach (Component c in components.ToArray ()) {
				MethodInfo m = c.GetType ().GetMethod (methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				if (c is MonoBehaviour && m != null) {
					m.Invoke (c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters ().Length == 0 ? null : new object[] { value }, null);
				}
			}
		}

		public void SendMessage (string methodName, SendMessageOptions options) {
			SendMessage (methodName, null, options);
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return scene.Find (go => go.tag == tag);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return scene.FindAll (go => go.tag == tag).ToArray ();
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		internal Component Copy () {
			return (Component)MemberwiseClone ();
		}

		public Transform transform {
			get { return gameObject.transform; }
		}

		public Renderer renderer {
			get { return gameObject.renderer; }
		}

		public AudioSource audio {
			get { return gameObject.audio; }
		}

		public Component GetComponent (string type) {
			return gameObject.GetComponent (type);
		}
	}

	public class MonoBehaviour : Component {
	}

	/// <summary>
	/// World position (children do not follow their parent), scale and rotation.
	/// </summary>
	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Vector3 eulerAngles;
		internal List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null) value.children.Add (this);
			}
		}

		public Transform Find (string name) {
			return children.Find (t => t.gameObject.name == name);
		}

		public Transform GetChild (int index) {
			return children[index];
		}

		public void Translate (float x, float y, float z) {
			position = new Vector3 (position.x + x, position.y + y, position.z + z);
		}

		public void Rotate (Vector3 eulers) {
			eulerAngles = new Vector3 ((eulerAngles.x + eulers.x) % 360, (eulerAngles.y + eulers.y) % 360, (eulerAngles.z + eulers.z) % 360);
		}
	}
}
