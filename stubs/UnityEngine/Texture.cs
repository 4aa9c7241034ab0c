// Stand-in for the Unity engine (UnityEngine): textures. Texture2D keeps its pixels (row 0 at the
// bottom, as in Unity), ReadPixels copies from a screen or render texture nothing draws on (black),
// EncodeToPNG writes a real PNG of them and LoadImage reads one back.
using System;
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
			bool alpha = format != TextureFormat.RGB24;
			int bpp = alpha ? 4 : 3;
			byte[] raw = new byte[h * (1 + w * bpp)];
			int p = 0;
			for (int y = h - 1; y >= 0; y--)
			{
				raw[p++] = 0; // filter: none
				for (int x = 0; x < w; x++)
				{
					Color32 c = pixels[y * w + x];
					raw[p++] = c.r; raw[p++] = c.g; raw[p++] = c.b;
					if (alpha) raw[p++] = c.a;
				}
			}
			MemoryStream z = new MemoryStream();
			using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Optimal, true)) zs.Write(raw, 0, raw.Length);

			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] ihdr = new byte[13];
			BigEndian(ihdr, 0, (uint)w); BigEndian(ihdr, 4, (uint)h);
			ihdr[8] = 8; ihdr[9] = (byte)(alpha ? 6 : 2);
			Chunk(png, "IHDR", ihdr);
			Chunk(png, "IDAT", z.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		/// <summary>Replaces size and pixels with those of a PNG (8-bit grey, RGB, palette, grey+alpha or
		/// RGBA, not interlaced). Other data leaves the texture as it was and answers false.</summary>
		public bool LoadImage(byte[] data)
		{
			try
			{
				if (data == null || data.Length < 8 || data[0] != 137 || data[1] != 80 || data[2] != 78 || data[3] != 71) return false;
				int pos = 8, pw = 0, ph = 0, type = 0;
				byte[] palette = null, trns = null;
				MemoryStream idat = new MemoryStream();
				while (pos + 8 <= data.Length)
				{
					int len = (int)ReadBigEndian(data, pos);
					string name = System.Text.Encoding.ASCII.GetString(data, pos + 4, 4);
					int d = pos + 8;
					if (name == "IHDR")
					{
						pw = (int)ReadBigEndian(data, d); ph = (int)ReadBigEndian(data, d + 4);
						if (data[d + 8] != 8 || data[d + 12] != 0) return false;
						type = data[d + 9];
					}
					else if (name == "PLTE") { palette = new byte[len]; Array.Copy(data, d, palette, 0, len); }
					else if (name == "tRNS") { trns = new byte[len]; Array.Copy(data, d, trns, 0, len); }
					else if (name == "IDAT") idat.Write(data, d, len);
					else if (name == "IEND") break;
					pos = d + len + 4;
				}
				int bpp = type == 0 || type == 3 ? 1 : type == 4 ? 2 : type == 2 ? 3 : type == 6 ? 4 : 0;
				if (bpp == 0 || pw <= 0 || ph <= 0) return false;
				int stride = pw * bpp;
				byte[] raw = new byte[ph * (stride + 1)];
				idat.Position = 0;
				using (ZLibStream zs = new ZLibStream(idat, CompressionMode.Decompress))
				{
					int read = 0, n;
					while (read < raw.Length && (n = zs.Read(raw, read, raw.Length - read)) > 0) read += n;
					if (read < raw.Length) return false;
				}
				byte[] prev = new byte[stride], cur = new byte[stride];
				Color[] px = new Color[pw * ph];
				for (int row = 0; row < ph; row++)
				{
					int f = raw[row * (stride + 1)];
					Array.Copy(raw, row * (stride + 1) + 1, cur, 0, stride);
					for (int i = 0; i < stride; i++)
					{
						int a = i >= bpp ? cur[i - bpp] : 0, b = prev[i], c = i >= bpp ? prev[i - bpp] : 0;
						int v = f == 1 ? a : f == 2 ? b : f == 3 ? (a + b) / 2 : f == 4 ? Paeth(a, b, c) : 0;
						cur[i] = (byte)(cur[i] + v);
					}
					for (int x = 0; x < pw; x++)
					{
						int i = x * bpp;
						Color32 c;
						if (type == 0) c = new Color32(cur[i], cur[i], cur[i], 255);
						else if (type == 3) c = new Color32(palette[cur[i] * 3], palette[cur[i] * 3 + 1], palette[cur[i] * 3 + 2], trns != null && cur[i] < trns.Length ? trns[cur[i]] : (byte)255);
						else if (type == 4) c = new Color32(cur[i], cur[i], cur[i], cur[i + 1]);
						else if (type == 2) c = new Color32(cur[i], cur[i + 1], cur[i + 2], 255);
						else c = new Color32(cur[i], cur[i + 1], cur[i + 2], cur[i + 3]);
						px[(ph - 1 - row) * pw + x] = c;
					}
					byte[] t = prev; prev = cur; cur = t;
				}
				w = pw; h = ph; pixels = px;
				format = type == 2 && trns == null ? TextureFormat.RGB24 : TextureFormat.RGBA32;
				return true;
			}
			catch (Exception) { return false; }
		}

		static int Paeth(int a, int b, int c)
		{
			int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
			return pa <= pb && pa <= pc ? a : pb <= pc ? b : c;
		}

		static void BigEndian(byte[] b, int at, uint v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
		static uint ReadBigEndian(byte[] b, int at) { return (uint)(b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3]); }

		static uint[] crcTable;
		static uint Crc(byte[] type, byte[] data)
		{
			if (crcTable == null)
			{
				crcTable = new uint[256];
				for (uint n = 0; n < 256; n++)
				{
					uint c = n;
					for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
					crcTable[n] = c;
				}
			}
			uint crc = 0xFFFFFFFFu;
			foreach (byte b in type) crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
			foreach (byte b in data) crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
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
