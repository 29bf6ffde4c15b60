// Stand-in for the Unity engine's cameras, renderers, materials, textures, lights, audio, GUI and
// WWW, written for this project from the calls its scripts make. Nothing is drawn or played: each
// keeps the state that the scripts set and read. Textures keep real pixels.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, PVRTC_RGBA4 = 33 }
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum LightType { Spot, Directional, Point }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public bool orthographic;
		public float orthographicSize = 5;
		public float depth;
		public float farClipPlane = 1000;
		public RenderTexture targetTexture;
		public Rect rect = new Rect(0, 0, 1, 1);

		/// <summary>The enabled cameras on active objects.</summary>
		public static Camera[] allCameras
		{
			get
			{
				List<Camera> live = new List<Camera>();
				foreach (Camera c in Object.FindObjectsOfType<Camera>())
					if (c.enabled)
						live.Add(c);
				return live.ToArray();
			}
		}
		public static Camera main
		{
			get
			{
				foreach (Camera c in allCameras)
					if (c.gameObject.tag == "MainCamera")
						return c;
				return null;
			}
		}
		public float aspect { get { return (float)Screen.width * rect.width / (Screen.height * rect.height); } }
		public float pixelWidth { get { return Screen.width * rect.width; } }
		public float pixelHeight { get { return Screen.height * rect.height; } }

		public Ray ViewportPointToRay(Vector3 p)
		{
			float x = p.x * 2 - 1, y = p.y * 2 - 1;
			if (orthographic)
				return new Ray(transform.position + transform.right * x * orthographicSize * aspect + transform.up * y * orthographicSize, transform.forward);
			float tan = Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			return new Ray(transform.position, transform.TransformDirection(new Vector3(x * tan * aspect, y * tan, 1)));
		}
		public Ray ScreenPointToRay(Vector3 p) { return ViewportPointToRay(ScreenToViewportPoint(p)); }
		public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / pixelWidth, p.y / pixelHeight, p.z); }
		public Vector3 ViewportToScreenPoint(Vector3 p) { return new Vector3(p.x * pixelWidth, p.y * pixelHeight, p.z); }
		public Vector3 ViewportToWorldPoint(Vector3 p)
		{
			Ray r = ViewportPointToRay(p);
			if (orthographic)
				return r.origin + transform.forward * p.z;
			Vector3 local = transform.InverseTransformDirection(r.direction);
			return transform.position + r.direction * (p.z / local.z);
		}
		public Vector3 WorldToViewportPoint(Vector3 w)
		{
			Vector3 local = transform.InverseTransformDirection(w - transform.position);
			if (orthographic)
				return new Vector3(local.x / (orthographicSize * aspect) / 2 + 0.5f, local.y / orthographicSize / 2 + 0.5f, local.z);
			float tan = Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			return new Vector3(local.x / (local.z * tan * aspect) / 2 + 0.5f, local.y / (local.z * tan) / 2 + 0.5f, local.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 w) { return ViewportToScreenPoint(WorldToViewportPoint(w)); }
	}

	public class Renderer : Component
	{
		bool isEnabled = true;
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
		public Material[] sharedMaterials = new Material[0];
		public Material sharedMaterial
		{
			get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; }
			set { if (sharedMaterials.Length == 0) sharedMaterials = new Material[1]; sharedMaterials[0] = value; }
		}
		/// <summary>
		/// Unity gives this renderer its own copy of the material on first access; this stub
		/// returns the shared one, so changes reach every user of it.
		/// </summary>
		public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
		/// <summary>
		/// Unity returns copies; here the same array is returned and assigned.
		/// </summary>
		public Material[] materials { get { return sharedMaterials; } set { sharedMaterials = value; } }
		public bool isVisible { get { return isEnabled && gameObject.activeInHierarchy; } }
		/// <summary>A unit box scaled by the transform; a text mesh's grows with its text.</summary>
		public Bounds bounds
		{
			get
			{
				Vector3 size = transform.lossyScale;
				TextMesh text = GetComponent<TextMesh>();
				if (text != null)
				{
					string t = text.text ?? string.Empty;
					size = Vector3.Scale(size, new Vector3(t.Replace(" ", "  ").Length * text.characterSize * 0.5f, text.characterSize, 0));
				}
				return new Bounds(transform.position, new Vector3(Math.Abs(size.x), Math.Abs(size.y), Math.Abs(size.z)));
			}
		}
	}
	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[0];
		public float startWidth = 1, endWidth = 1;
		public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		/// <summary>
		/// The colours are ignored here, while Unity stores them on the line.
		/// </summary>
		public void SetColors(Color start, Color end) { }
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
		public float characterSize = 1;
		public Color color = Color.white;
	}

	public class Shader : Object
	{
		/// <summary>
		/// Unity gives null for a shader it cannot find; this stub always returns a new shader with
		/// the name.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>(), offsets = new Dictionary<string, Vector2>();
		public Material(Shader shader) { this.shader = shader; }
		/// <summary>
		/// Only the shader, colour, name and textures are copied. Texture scales and offsets start
		/// at their defaults, unlike Unity, which copies every property.
		/// </summary>
		public Material(Material source)
		{
			shader = source.shader;
			color = source.color;
			name = source.name;
			foreach (KeyValuePair<string, Texture> t in source.textures)
				textures[t.Key] = t.Value;
		}
		public Material() { }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Texture GetTexture(string property) { Texture t; return textures.TryGetValue(property, out t) ? t : null; }
		public void SetTexture(string property, Texture t) { textures[property] = t; }
		public Vector2 GetTextureScale(string property) { Vector2 v; return scales.TryGetValue(property, out v) ? v : Vector2.one; }
		public void SetTextureScale(string property, Vector2 v) { scales[property] = v; }
		public Vector2 GetTextureOffset(string property) { Vector2 v; return offsets.TryGetValue(property, out v) ? v : Vector2.zero; }
		public void SetTextureOffset(string property, Vector2 v) { offsets[property] = v; }
	}

	public class Texture : Object
	{
		protected int w, h;
		public int width { get { return w; } set { w = value; } }
		public int height { get { return h; } set { h = value; } }
		public FilterMode filterMode = FilterMode.Bilinear;
		public TextureWrapMode wrapMode = TextureWrapMode.Repeat;
		public int anisoLevel = 1;
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { w = width; h = height; }
		public bool isPowerOfTwo;
		public void Create() { }
		public void Release() { }
	}

	public class Texture2D : Texture
	{
		Color[] pixels;
		public TextureFormat format;
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			w = width;
			h = height;
			this.format = format;
			pixels = new Color[width * height];
		}

		/// <summary>A blank white image of the picture's size (read from a PNG header; 1 x 1 otherwise).</summary>
		internal static Texture2D Placeholder(byte[] file)
		{
			int width = 1, height = 1;
			if (file.Length >= 24 && file[1] == 'P' && file[2] == 'N' && file[3] == 'G')
			{
				width = file[16] << 24 | file[17] << 16 | file[18] << 8 | file[19];
				height = file[20] << 24 | file[21] << 16 | file[22] << 8 | file[23];
			}
			Texture2D t = new Texture2D(width, height);
			for (int i = 0; i < t.pixels.Length; i++)
				t.pixels[i] = Color.white;
			return t;
		}

		public Color GetPixel(int x, int y)
		{
			x = wrapMode == TextureWrapMode.Clamp ? Mathf.Clamp(x, 0, w - 1) : (x % w + w) % w;
			y = wrapMode == TextureWrapMode.Clamp ? Mathf.Clamp(y, 0, h - 1) : (y % h + h) % h;
			return pixels[y * w + x];
		}
		/// <summary>Writes outside the image are ignored.</summary>
		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && x < w && y >= 0 && y < h)
				pixels[y * w + x] = color;
		}
		public Color[] GetPixels() { return (Color[])pixels.Clone(); }
		public void SetPixels(Color[] colors) { Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length)); }
		/// <summary>Writes a block of blockWidth x blockHeight colours, row by row from its lower left corner.</summary>
		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++)
					SetPixel(x + i, y + j, colors[j * blockWidth + i]);
		}
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }
		/// <summary>
		/// Unity decodes the PNG or JPG pixels; here only the PNG size is read, the image turns
		/// white and the format is left unchanged.
		/// </summary>
		public bool LoadImage(byte[] data)
		{
			Texture2D t = Placeholder(data);
			w = t.w;
			h = t.h;
			pixels = t.pixels;
			return true;
		}
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
	}

	public class Light : Behaviour
	{
		public LightType type = LightType.Point;
		public float range = 10;
		public Color color = Color.white;
	}

	public class Flare : Object { }

	public class LensFlare : Behaviour
	{
		public Flare flare;
		public float brightness = 1;
		public Color color = Color.white;
	}

	public class ParticleEmitter : Component
	{
		bool isEnabled = true;
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
		public bool emit = true;
		public float minSize = 0.1f, maxSize = 0.1f;
		public float maxEnergy = 3;
		public int particleCount;
	}

	/// <summary>Animates an emitter's particles; with autodestruct its object is destroyed once they are gone.</summary>
	public class ParticleAnimator : MonoBehaviour
	{
		public bool autodestruct;
		/// <summary>
		/// Unity waits until the particles are gone; here the object is destroyed after the
		/// emitter's maxEnergy seconds, or at once with no emitter.
		/// </summary>
		void Start()
		{
			ParticleEmitter emitter = GetComponent<ParticleEmitter>();
			if (autodestruct)
				Destroy(gameObject, emitter != null ? emitter.maxEnergy : 0);
		}
	}

	public class AudioClip : Object
	{
		public float length = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool loop, mute, playOnAwake = true;
		public float minDistance = 1, maxDistance = 500;
		public float time;
		bool playing;
		/// <summary>
		/// No clip ever ends here: playing stays true until Stop or Pause, even for a non-looping
		/// clip, where Unity would report false when it finishes.
		/// </summary>
		public bool isPlaying { get { return playing && !AudioListener.pause; } }
		public void Play() { playing = true; }
		/// <summary>
		/// The delay is ignored: play begins at once.
		/// </summary>
		public void Play(ulong delay) { playing = true; }
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }
	}

	public class AudioListener : Behaviour
	{
		public static bool pause;
		public static float volume = 1;
	}

	public static class GL
	{
		public static void SetRevertBackfacing(bool revert) { }
	}

	public class GUIStyle { }
	public class GUISkin : Object { }
	public class GUILayoutOption { }

	/// <summary>Draws nothing but notes the texts of the frame's buttons and labels; a button reports a click when the host pressed it by its text.</summary>
	public static class GUI
	{
		public static Color color = Color.white;
		public static int depth;
		public static GUISkin skin;
		public static bool enabled = true;
		public static void Label(Rect position, string text) { GUILayout.Label(text); }
		public static void Label(Rect position, string text, GUIStyle style) { GUILayout.Label(text); }
		public static void Box(Rect position, string text) { }
		public static bool Button(Rect position, string text) { return GUILayout.Button(text); }
		public static bool Button(Rect position, string text, GUIStyle style) { return GUILayout.Button(text); }
	}

	public static class GUILayout
	{
		internal static readonly HashSet<string> pressed = new HashSet<string>();
		internal static readonly List<string> shown = new List<string>();
		public static bool Button(string text, params GUILayoutOption[] options) { shown.Add(text); return pressed.Remove(text); }
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return Button(text); }
		public static void Label(string text, params GUILayoutOption[] options) { shown.Add(text); }
		public static void BeginArea(Rect screenRect) { }
		public static void BeginArea(Rect screenRect, GUIStyle style) { }
		public static void EndArea() { }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
	}

	/// <summary>Sends its request with .NET's HTTP client (file:// reads the file) and reports text, bytes and error.</summary>
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<byte[]> request;
		public string url;

		public WWW(string url)
		{
			this.url = url;
			if (url.StartsWith("file://"))
				request = Task.FromResult(File.Exists(url.Substring(7)) ? File.ReadAllBytes(url.Substring(7)) : null);
			else
				request = Task.Run(async () => await client.GetByteArrayAsync(url));
		}
		/// <summary>Waits for the answer (the client gives up after its timeout), so a download takes one frame of play.</summary>
		public bool isDone
		{
			get
			{
				((IAsyncResult)request).AsyncWaitHandle.WaitOne();
				return true;
			}
		}
		public float progress { get { return isDone ? 1 : 0; } }
		public string error
		{
			get
			{
				if (!isDone)
					return null;
				if (request.IsFaulted)
					return request.Exception.GetBaseException().Message;
				return request.Result == null ? "Couldn't open file " + url : null;
			}
		}
		public byte[] bytes { get { return isDone && error == null ? request.Result : new byte[0]; } }
		public string text { get { return isDone && error == null ? Encoding.UTF8.GetString(request.Result) : string.Empty; } }
		public Texture2D texture { get { Texture2D t = new Texture2D(2, 2); LoadImageIntoTexture(t); return t; } }
		public void LoadImageIntoTexture(Texture2D tex) { tex.LoadImage(bytes); }
	}
}
