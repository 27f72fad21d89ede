// Stand-in for the Unity engine (not Unity itself): the frame's input, time and screen that the
// host sets, the camera, raycasts, the immediate-mode GUI, PlayerPrefs and the console.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Application {
		public static int targetFrameRate;
		public static string persistentDataPath = Environment.CurrentDirectory;
		public static string loadedLevelName = "";
		/// <summary>
		/// The scene that LoadLevel asked for; the host ends the current scene there.
		/// </summary>
		public static string levelAsked;

		public static void LoadLevel (string name) {
			levelAsked = name;
		}
	}

	public class Time {
		public static float deltaTime;
	}

	public class Screen {
		public static int width = 800;
		public static int height = 480;
		public static int sleepTimeout;
	}

	public class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public enum KeyCode {
		None = 0,
		Escape = 27
	}

	/// <summary>
	/// The host sets the mouse position and the button or key pressed for one frame.
	/// </summary>
	public class Input {
		public static Vector3 mousePosition;
		public static string buttonDown;
		public static KeyCode keyDown;

		public static bool GetButtonDown (string buttonName) {
			return buttonName == buttonDown;
		}

		public static bool GetKeyDown (KeyCode key) {
			return key == keyDown;
		}
	}

	public class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	/// <summary>
	/// Kept in memory for one run of the process.
	/// </summary>
	public class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key) {
			int value;
			ints.TryGetValue (key, out value);
			return value;
		}

		public static void SetInt (string key, int value) {
			ints[key] = value;
		}

		public static bool HasKey (string key) {
			return ints.ContainsKey (key);
		}

		public static void DeleteAll () {
			ints.Clear ();
		}
	}

	/// <summary>
	/// An orthographic camera at the origin: screen and world map linearly, z passes through.
	/// </summary>
	public class Camera {
		public static Camera main = new Camera ();
		public float orthographicSize = 5;

		public Vector3 ScreenToWorldPoint (Vector3 position) {
			float k = 2 * orthographicSize / Screen.height;
			return new Vector3 ((position.x - Screen.width / 2f) * k, (position.y - Screen.height / 2f) * k, position.z);
		}

		public Vector3 WorldToScreenPoint (Vector3 position) {
			float k = Screen.height / (2 * orthographicSize);
			return new Vector3 (position.x * k + Screen.width / 2f, position.y * k + Screen.height / 2f, position.z);
		}

		public Ray ScreenPointToRay (Vector3 position) {
			return new Ray (ScreenToWorldPoint (position));
		}
	}

	public class Physics {
		/// <summary>
		/// The nearest scene object with a Collider whose box (position, half the scale in x and y)
		/// the ray along +z passes through.
		/// </summary>
		public static bool Raycast (Ray ray, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit ();
			foreach (Collider c in Object.FindObjectsOfType (typeof(Collider))) {
				Transform t = c.transform;
				if (t.position.z < ray.origin.z || Mathf.Abs (ray.origin.x - t.position.x) > t.localScale.x / 2 || Mathf.Abs (ray.origin.y - t.position.y) > t.localScale.y / 2) continue;
				if (hitInfo.collider == null || t.position.z < hitInfo.transform.position.z) hitInfo.collider = c;
			}
			return hitInfo.collider != null;
		}
	}

	/// <summary>
	/// Keeps what it drew this frame, so the host can print the screen and tap the buttons.
	/// </summary>
	public class GUI {
		public static GUISkin skin = new GUISkin ();
		public static List<(string kind, Rect rect, string text)> drawn = new List<(string kind, Rect rect, string text)> ();

		public static void Box (Rect position, string text) {
			drawn.Add (("Box", position, text));
		}

		public static void Label (Rect position, string text) {
			drawn.Add (("Label", position, text));
		}

		/// <summary>
		/// True when Fire1 is down this frame with the mouse (GUI space: y from the top) inside.
		/// </summary>
		public static bool Button (Rect position, string text) {
			drawn.Add (("Button", position, text));
			float x = Input.mousePosition.x;
			float y = Screen.height - Input.mousePosition.y;
			return Input.GetButtonDown ("Fire1") && x >= position.x && x <= position.x + position.width && y >= position.y && y <= position.y + position.height;
		}
	}
}
