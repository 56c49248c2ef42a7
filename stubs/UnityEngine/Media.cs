// Stand-in for UnityEngine (engine): animation, audio, cameras, renderers, materials, textures, particles and immediate GUI.
// They keep the values set on them and play or draw nothing; EncodeToPNG gives a blank image of the texture's size.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	public sealed class Animator : Behaviour
	{
		[NonSerialized] readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		[NonSerialized] readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public float speed { get; set; } = 1f;

		public int GetInteger(string name) { return ints.TryGetValue(name, out int v) ? v : 0; }
		public void SetInteger(string name, int value) { ints[name] = value; }
		public void SetBool(string name, bool value) { bools[name] = value; }
		/// <summary>
		/// Does nothing in this stub, whereas Unity switches the Animator to the named state.
		/// </summary>
		public void Play(string stateName, int layer, float normalizedTime) { }
	}

	public sealed class AudioClip : Object
	{
		/// <summary>
		/// Every clip lasts one second in this stub, whereas Unity gives the clip's real length.
		/// </summary>
		public float length { get; } = 1f;
	}

	// isPlaying stays true for the clip's length (real time) after Play or PlayOneShot.
	public sealed class AudioSource : Behaviour
	{
		[NonSerialized] float playingUntil;

		public AudioClip clip { get; set; }
		public float time { get; set; }
		public float volume { get; set; } = 1f;
		public bool isPlaying { get { return Time.realtimeSinceStartup < playingUntil; } }

		public void Play() { PlayDelayed(0f); }
		public void PlayDelayed(float delay) { playingUntil = clip == null ? 0f : Time.realtimeSinceStartup + delay + clip.length - time; }
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip != null) playingUntil = Math.Max(playingUntil, Time.realtimeSinceStartup + clip.length);
		}
		public void Stop() { playingUntil = 0f; }
	}

	public sealed class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
	}

	public class Renderer : Component
	{
		Material[] shared = { new Material() };
		[NonSerialized] bool instanced;

		public bool enabled { get; set; } = true;

		// Like Unity, the first read gives this renderer its own copies of the materials.
		public Material[] materials
		{
			get
			{
				if (!instanced)
				{
					for (int i = 0; i < shared.Length; i++)
						if (shared[i] != null) shared[i] = new Material(shared[i]);
					instanced = true;
				}
				return (Material[])shared.Clone();
			}
			set { shared = (Material[])value.Clone(); instanced = false; }
		}

		public Material material { get { return materials[0]; } }
	}

	public sealed class MeshRenderer : Renderer { }

	public sealed class SkinnedMeshRenderer : Renderer { }

	public class Material : Object
	{
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Material() { }
		internal Material(Material source)
		{
			name = source.name;
			color = source.color;
			foreach (KeyValuePair<string, Texture> t in source.textures) textures[t.Key] = t.Value;
		}

		public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
		public Texture mainTexture { get { return textures.TryGetValue("_MainTex", out Texture t) ? t : null; } set { SetTexture("_MainTex", value); } }
		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
	}

	public sealed class RenderSettings : Object
	{
		public static Color ambientLight { get; set; }
	}

	public enum TextureFormat
	{
		RGB24 = 3
	}

	public class Texture : Object { }

	public sealed class Texture2D : Texture
	{
		readonly int width, height;

		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

		/// <summary>
		/// Copies nothing in this stub, whereas Unity reads screen pixels into the texture.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }

		// A valid PNG (8-bit RGBA, all pixels transparent black) of the texture's size.
		public byte[] EncodeToPNG()
		{
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			MemoryStream header = new MemoryStream();
			header.Write(BigEndian((uint)width), 0, 4);
			header.Write(BigEndian((uint)height), 0, 4);
			header.Write(new byte[] { 8, 6, 0, 0, 0 }, 0, 5);
			Chunk(png, "IHDR", header.ToArray());
			MemoryStream data = new MemoryStream();
			using (ZLibStream z = new ZLibStream(data, CompressionLevel.Fastest, true))
			{
				byte[] row = new byte[1 + 4 * width];
				for (int y = 0; y < height; y++) z.Write(row, 0, row.Length);
			}
			Chunk(png, "IDAT", data.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static byte[] BigEndian(uint v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }

		static void Chunk(Stream s, string type, byte[] body)
		{
			byte[] typed = new byte[4 + body.Length];
			Encoding.ASCII.GetBytes(type, 0, 4, typed, 0);
			Array.Copy(body, 0, typed, 4, body.Length);
			s.Write(BigEndian((uint)body.Length), 0, 4);
			s.Write(typed, 0, typed.Length);
			s.Write(BigEndian(Crc(typed)), 0, 4);
		}

		static uint Crc(byte[] bytes)
		{
			uint crc = 0xFFFFFFFF;
			foreach (byte b in bytes)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			return crc ^ 0xFFFFFFFF;
		}
	}

	public sealed class ParticleSystem : Component
	{
		public float startLifetime { get; } = 5f;
		public void Clear() { }
		/// <summary>
		/// Clear, Play and Simulate are empty in this stub, whereas Unity emits and advances
		/// particles.
		/// </summary>
		public void Play() { }
		public void Simulate(float t) { }
	}

	public sealed class GUILayoutOption { }

	// OnGUI is never called here; these only keep the calls compiling and answer "not pressed".
	public class GUILayout
	{
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static bool Button(string text, params GUILayoutOption[] options) { return false; }
		public static void Space(float pixels) { }
		public static string TextArea(string text, params GUILayoutOption[] options) { return text; }
	}
}
