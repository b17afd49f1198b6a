// Stand-in for Unity's rendering types. Nothing is drawn: renderers keep their sprite, colour and material,
// cameras convert between screen pixels and world units (orthographic), textures keep their size.
using System;
using System.IO;

namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		bool enabledValue = true;
		Material materialValue;
		public bool enabled { get { return enabledValue; } set { enabledValue = value; } }
		public Material material { get { return materialValue ?? (materialValue = new Material()); } set { materialValue = value; } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}


	public class Texture : Object
	{
		public int width, height;
		public FilterMode filterMode;
	}

	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureFormat { RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

		/// <summary>
		/// Empty body: no pixels are read, unlike Unity, which copies them from the active render
		/// target.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }

		/// <summary>A blank image of the texture's size, as a real PNG.</summary>
		public byte[] EncodeToPNG()
		{
			var raw = new MemoryStream();
			for (int y = 0; y < height; y++)
			{
				raw.WriteByte(0);
				raw.Write(new byte[width * 3], 0, width * 3);
			}
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			var ihdr = new byte[13];
			BigEndian(ihdr, 0, width); BigEndian(ihdr, 4, height);
			ihdr[8] = 8; ihdr[9] = 2;
			Chunk(png, "IHDR", ihdr);
			var z = new MemoryStream();
			using (var zs = new System.IO.Compression.ZLibStream(z, System.IO.Compression.CompressionLevel.Optimal, true))
				raw.WriteTo(zs);
			Chunk(png, "IDAT", z.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		/// <summary>Reads the size of a PNG back; false if the bytes are not one.</summary>
		public bool LoadImage(byte[] data)
		{
			// Only the start of the PNG signature is checked and only the size is read; Unity's
			// LoadImage also takes JPG data and loads the pixels.
			if (data == null || data.Length < 24 || data[0] != 137 || data[1] != 80) return false;
			width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
			height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			return true;
		}

		static void BigEndian(byte[] b, int at, int v)
		{
			b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
		}

		static void Chunk(Stream s, string type, byte[] data)
		{
			var head = new byte[8];
			BigEndian(head, 0, data.Length);
			for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
			s.Write(head, 0, 8);
			s.Write(data, 0, data.Length);
			uint crc = 0xffffffff;
			for (int i = 4; i < 8 + data.Length; i++)
			{
				crc ^= i < 8 ? head[i] : data[i - 8];
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1;
			}
			crc ^= 0xffffffff;
			var tail = new byte[4];
			BigEndian(tail, 0, (int)crc);
			s.Write(tail, 0, 4);
		}
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
	}

	/// <summary>A video: plays for its duration (seconds of play time) and then stops.</summary>
	public class MovieTexture : Texture
	{
		public float duration = 5;
		public bool loop;
		public AudioClip audioClip;
		float startedAt = -1;
		public bool isPlaying { get { return startedAt >= 0 && (loop || Time.time - startedAt < duration); } }
		public void Play() { startedAt = Time.time; Engine.Write("video: " + name); }
		public void Stop() { startedAt = -1; }
	}

	public class Sprite : Object
	{
		public Rect rect;
		public Texture2D texture;
		public float pixelsPerUnit = 1;
		public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0)); } }
		/// <summary>
		/// The pivot is ignored, so bounds is always centred on zero, while Unity's sprite bounds
		/// shift with the pivot.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100)
		{
			return new Sprite { texture = texture, rect = rect, pixelsPerUnit = pixelsPerUnit, name = texture == null ? "" : texture.name };
		}
	}

	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 90;
		public RenderTexture targetTexture;

		public static Camera main
		{
			get
			{
				// Looks up an active object named "Main Camera"; Unity instead returns the first
				// enabled camera tagged "MainCamera".
				var go = GameObject.Find("Main Camera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		float UnitsPerPixel { get { return orthographicSize * 2 / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 screen)
		{
			var p = transform.position;
			return new Vector3(p.x + (screen.x - Screen.width / 2f) * UnitsPerPixel, p.y + (screen.y - Screen.height / 2f) * UnitsPerPixel, p.z + screen.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			var p = transform.position;
			return new Vector3((world.x - p.x) / UnitsPerPixel + Screen.width / 2f, (world.y - p.y) / UnitsPerPixel + Screen.height / 2f, world.z - p.z);
		}

		public Ray ScreenPointToRay(Vector3 screen)
		{
			var origin = ScreenToWorldPoint(screen);
			return new Ray(new Vector3(origin.x, origin.y, transform.position.z), new Vector3(0, 0, 1));
		}

		/// <summary>The world rectangle this camera shows.</summary>
		public Rect ViewRect
		{
			get
			{
				var min = ScreenToWorldPoint(Vector3.zero);
				var max = ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
				return new Rect(min.x, min.y, max.x - min.x, max.y - min.y);
			}
		}

		public void Render() { }
	}
}
