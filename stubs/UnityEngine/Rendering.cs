// Stand-in for the Unity engine's rendering side: cameras, animation, renderers, materials, textures, meshes, lights, resources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, nearClipPlane = 0.3f;
		public static Camera main { get { return EngineHost.Live<Camera>().Find(c => c.enabled && c.CompareTag("MainCamera")); } }
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		float tanHalf { get { return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

		// Screen points are in pixels from the bottom left; the perspective follows the transform and fieldOfView.
		public Ray ScreenPointToRay(Vector3 p)
		{
			var dir = new Vector3((2f * p.x / Screen.width - 1f) * tanHalf * aspect, (2f * p.y / Screen.height - 1f) * tanHalf, 1f);
			Quaternion r = transform.rotation;
			return new Ray(transform.position + r * (dir * nearClipPlane), r * dir);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3((l.x / (l.z * tanHalf * aspect) + 1f) * 0.5f * Screen.width, (l.y / (l.z * tanHalf) + 1f) * 0.5f * Screen.height, l.z);
		}
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1f, time, length;
		public WrapMode wrapMode;
		public bool enabled;
	}

	// Plays nothing; records which state plays (lastPlayed) and advances state times. A state of unknown length (0) gives way to a queued one at once.
	public class Animation : Behaviour, IEnumerable
	{
		public string lastPlayed;
		public List<AnimationState> states = new List<AnimationState>();
		public List<string> queued = new List<string>();

		/// <summary>
		/// Unity's indexer gives null for a name with no state. Here an unknown name silently adds
		/// a state of length 0 and returns it.
		/// </summary>
		public AnimationState this[string name] { get { return states.Find(s => s.name == name) ?? AddState(name, 0f, WrapMode.Default); } }
		AnimationState AddState(string name, float length, WrapMode wrapMode)
		{
			var s = new AnimationState { name = name, length = length, wrapMode = wrapMode };
			states.Add(s);
			return s;
		}
		public void AddClip(AnimationClip clip, string newName) { AddState(newName, clip.length, clip.wrapMode); }
		public bool isPlaying { get { return states.Exists(s => s.enabled); } }
		public void CrossFade(string name) { CrossFade(name, 0.3f); }
		/// <summary>
		/// fadeLength is ignored. The named state starts at once from time 0, all other states stop
		/// and the queue is cleared, where Unity blends over fadeLength seconds.
		/// </summary>
		public void CrossFade(string name, float fadeLength)
		{
			AnimationState state = this[name];
			foreach (AnimationState s in states) s.enabled = false;
			state.enabled = true;
			state.time = 0f;
			queued.Clear();
			lastPlayed = name;
		}
		public void CrossFadeQueued(string name) { CrossFadeQueued(name, 0.3f); }
		public void CrossFadeQueued(string name, float fadeLength) { if (!isPlaying) CrossFade(name); else queued.Add(name); }
		public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }

		internal void Tick(float dt)
		{
			if (!enabled) return;
			AnimationState current = states.Find(s => s.enabled);
			if (current == null) return;
			current.time += dt * current.speed;
			if (current.wrapMode != WrapMode.Loop && current.time >= current.length && queued.Count > 0)
			{
				string next = queued[0];
				queued.RemoveAt(0);
				List<string> rest = new List<string>(queued);
				CrossFade(next);
				queued.AddRange(rest);
			}
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] sharedMaterials = new Material[0];
		[NonSerialized] bool instanced;

		public Material sharedMaterial { get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; } set { sharedMaterials = new[] { value }; } }
		// Like Unity, material/materials give this renderer its own copies of the shared materials.
		public Material material
		{
			get { Instance(); return sharedMaterial; }
			set { instanced = true; if (sharedMaterials.Length > 0) sharedMaterials[0] = value; else sharedMaterials = new[] { value }; }
		}
		public Material[] materials { get { Instance(); return (Material[])sharedMaterials.Clone(); } set { instanced = true; sharedMaterials = (Material[])value.Clone(); } }
		void Instance()
		{
			if (instanced) return;
			instanced = true;
			for (int i = 0; i < sharedMaterials.Length; i++)
				if (sharedMaterials[i] != null) sharedMaterials[i] = new Material(sharedMaterials[i]) { name = sharedMaterials[i].name + " (Instance)" };
		}
	}

	public class MeshRenderer : Renderer { }

	public class TrailRenderer : Renderer
	{
	}

	public class Shader : Object
	{
		/// <summary>
		/// Always returns a new shader under the given name, even a name no shader has. Unity's
		/// Shader.Find gives null when no shader has that name.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureScale = Vector2.one;
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			name = source.name; shader = source.shader; color = source.color; mainTexture = source.mainTexture; mainTextureScale = source.mainTextureScale;
		}
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Texture2D : Texture
	{
		public TextureFormat format;
		byte[] pixels;
		int channels { get { return format == TextureFormat.RGB24 ? 3 : 4; } }

		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }
		/// <summary>
		/// mipmap is ignored: only one pixel level is ever stored, where Unity would build mip
		/// levels.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width; this.height = height; this.format = format;
			pixels = new byte[width * height * channels];
		}
		// The screen is blank (nothing is rendered): the read pixels are opaque black.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int y = destY; y < Math.Min(height, destY + (int)source.height); y++)
				for (int x = destX; x < Math.Min(width, destX + (int)source.width); x++)
					for (int c = 0; c < channels; c++) pixels[(y * width + x) * channels + c] = (byte)(c == 3 ? 255 : 0);
		}
		public void Apply() { }
		public byte[] EncodeToPNG()
		{
			int row = width * channels;
			var idat = new MemoryStream();
			using (var z = new ZLibStream(idat, CompressionLevel.Optimal, true))
				for (int y = height - 1; y >= 0; y--) { z.WriteByte(0); z.Write(pixels, y * row, row); }
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			var header = new byte[13];
			BigEndian(header, 0, width); BigEndian(header, 4, height);
			header[8] = 8; header[9] = (byte)(channels == 3 ? 2 : 6);
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", idat.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}
		static void BigEndian(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
		static void Chunk(Stream s, string type, byte[] data)
		{
			var body = new byte[4 + data.Length];
			for (int i = 0; i < 4; i++) body[i] = (byte)type[i];
			data.CopyTo(body, 4);
			uint crc = 0xffffffff;
			foreach (byte b in body) { crc ^= b; for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1; }
			var word = new byte[4];
			BigEndian(word, 0, data.Length); s.Write(word, 0, 4);
			s.Write(body, 0, body.Length);
			BigEndian(word, 0, (int)~crc); s.Write(word, 0, 4);
		}
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Light : Behaviour
	{
	}

	public static class Resources
	{
		// What the scene registered under the path, else a blank placeholder texture named by the path (the art is missing).
		public static Object Load(string path)
		{
			Object o;
			if (!EngineHost.resources.TryGetValue(path, out o) || !o) EngineHost.resources[path] = o = new Texture2D(1, 1) { name = path };
			return o;
		}
	}
}
