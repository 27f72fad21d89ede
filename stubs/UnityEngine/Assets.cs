// Stand-in for the Unity engine (not Unity itself): assets and the built-in components. Rendering
// and sound are the device's part: renderers, audio sources and clips only keep their values.
namespace UnityEngine {

	/// <summary>
	/// Arrays are copied in and out, as Unity does.
	/// </summary>
	public class Mesh : Object {
		Vector3[] meshVertices = new Vector3[0];
		Vector2[] meshUv = new Vector2[0];
		int[] meshTriangles = new int[0];

		public Vector3[] vertices {
			get { return (Vector3[])meshVertices.Clone (); }
			set { meshVertices = (Vector3[])value.Clone (); }
		}

		public Vector2[] uv {
			get { return (Vector2[])meshUv.Clone (); }
			set { meshUv = (Vector2[])value.Clone (); }
		}

		public int[] triangles {
			get { return (int[])meshTriangles.Clone (); }
			set { meshTriangles = (int[])value.Clone (); }
		}

		/// <summary>
		/// Normals are the renderer's part.
		/// </summary>
		public void RecalculateNormals () {
		}
	}

	public class Texture2D : Object {
		Color[] pixels;
		public readonly int width;
		public readonly int height;

		public Texture2D (int width, int height) {
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		/// <summary>
		/// Reads the flat array row by row with no bounds handling: an x past the width reads the
		/// next row and coordinates outside the array throw, while Unity clamps or repeats them by
		/// wrap mode.
		/// </summary>
		public Color GetPixel (int x, int y) {
			return pixels[y * width + x];
		}

		public void SetPixel (int x, int y, Color color) {
			pixels[y * width + x] = color;
		}

		/// <summary>
		/// Does nothing here; in Unity, Apply uploads pixel changes to the GPU.
		/// </summary>
		public void Apply () {
		}
	}

	public class Material : Object {
		public Texture2D mainTexture;
	}

	public class TextAsset : Object {
		public readonly string text;

		public TextAsset (string text) {
			this.text = text;
		}
	}

	public class AudioClip : Object {
	}

	public class GUIStyleState {
		public Texture2D background;
	}

	public class GUIStyle {
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState ();
		public GUIStyleState hover = new GUIStyleState ();
		public GUIStyleState active = new GUIStyleState ();
	}

	public class GUISkin : Object {
		public GUIStyle box = new GUIStyle ();
		public GUIStyle label = new GUIStyle ();
		public GUIStyle button = new GUIStyle ();
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material;
	}

	public class MeshRenderer : Renderer {
	}

	public class SpriteRenderer : Renderer {
	}

	public class MeshFilter : Component {
		public Mesh mesh;
	}

	public class Collider : Component {
	}

	public class MeshCollider : Collider {
		public bool convex;
	}

	public class PolygonCollider2D : Component {
		public Vector2[] points;
	}

	public class Collision {
	}

	public class TextMesh : Component {
		public string text = "";
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop;

		public void Play () {
		}

		public void PlayOneShot (AudioClip clip) {
		}

		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) {
		}

		public static void PlayClipAtPoint (AudioClip clip, Vector3 position, float volume) {
		}
	}

	public class AudioListener {
		public static float volume = 1;
	}
}
