// Stand-in for the Unity engine (UnityEngine): textures. Texture2D keeps its pixels (row 0 at the
// bottom, as in Unity), ReadPixels copies from a screen or render texture nothing draws on (black),
// and EncodeToPNG writes a PNG of them (8-bit RGBA, unfiltered).
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

	public class Texture : Object
	{
		protected int w = 2, h = 2;
	}

	public class Texture2D : Texture
	{
		Color[] pixels;
		TextureFormat format;

		Texture2D() : this(2, 2) {} // a blank asset: what a scene's or Resources' texture is here
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) {}
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			w = width; h = height; this.format = format;
			pixels = new Color[w * h];
		}

		// What the texture's format can hold: 8 bits a channel, no alpha in RGB24.
		Color Stored(Color c)
		{
			Color s = (Color32)c;
			if (format == TextureFormat.RGB24) s.a = 1f;
			return s;
		}

		// Coordinates outside the texture repeat it (Unity's default wrap mode).
		int Index(int x, int y) { x = ((x % w) + w) % w; y = ((y % h) + h) % h; return y * w + x; }

		public void SetPixel(int x, int y, Color color) { pixels[Index(x, y)] = Stored(color); }
		public Color GetPixel(int x, int y) { return pixels[Index(x, y)]; }
		public void Apply() {}

		/// <summary>Copies a rectangle of the active render texture (or the screen) into the texture at
		/// (destX, destY); nothing draws on them, so the pixels copied are black.</summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
				{
					int tx = destX + x, ty = destY + y;
					if (tx >= 0 && ty >= 0 && tx < w && ty < h) pixels[ty * w + tx] = Color.black;
				}
		}

		public byte[] EncodeToPNG()
		{
			MemoryStream z = new MemoryStream();
			using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Optimal, true))
			{
				for (int y = h - 1; y >= 0; y--)
				{
					zs.WriteByte(0); // filter: none
					for (int x = 0; x < w; x++)
					{
						Color32 c = pixels[y * w + x];
						zs.Write(new[] { c.r, c.g, c.b, c.a }, 0, 4);
					}
				}
			}

			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] ihdr = new byte[13];
			BigEndian(ihdr, 0, (uint)w); BigEndian(ihdr, 4, (uint)h);
			ihdr[8] = 8; ihdr[9] = 6;
			Chunk(png, "IHDR", ihdr);
			Chunk(png, "IDAT", z.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void BigEndian(byte[] b, int at, uint v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

		// The chunk's CRC-32 over its type and data, a bit at a time.
		static uint Crc(byte[] type, byte[] data)
		{
			uint crc = 0xFFFFFFFFu;
			foreach (byte[] part in new[] { type, data })
			{
				foreach (byte b in part)
				{
					crc ^= b;
					for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
				}
			}
			return crc ^ 0xFFFFFFFFu;
		}

		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] len = new byte[4], t = System.Text.Encoding.ASCII.GetBytes(type), crc = new byte[4];
			BigEndian(len, 0, (uint)data.Length);
			BigEndian(crc, 0, Crc(t, data));
			s.Write(len, 0, 4); s.Write(t, 0, 4); s.Write(data, 0, data.Length); s.Write(crc, 0, 4);
		}
	}

	/// <summary>A render target; nothing draws into it.</summary>
	public class RenderTexture : Texture
	{
		public static RenderTexture active;

		public RenderTexture(int width, int height, int depth) { w = width; h = height; }
	}
}
