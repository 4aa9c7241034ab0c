// Stand-in for the Unity engine (UnityEngine): WWW. It reads file:// URLs at once (there is no
// network: other URLs give an error); a coroutine that yields it goes on the next frame.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		byte[] data;

		public string url { get; private set; }
		public string error { get; private set; }
		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }

		public WWW(string url)
		{
			this.url = url;
			if (!url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) { error = "Couldn't resolve host"; return; }
			string path = url.Substring("file://".Length);
			// "file:///C:/x" on Windows; on other systems "file:///" before an absolute path leaves extra slashes, which do no harm.
			if (path.Length > 2 && path[0] == '/' && path[2] == ':') path = path.Substring(1);
			try { data = File.ReadAllBytes(path); }
			catch (Exception e) { error = e is FileNotFoundException || e is DirectoryNotFoundException ? "Couldn't open file " + path : e.Message; }
		}

		public byte[] bytes { get { return data ?? new byte[0]; } }
		public string text { get { return data != null ? Encoding.UTF8.GetString(data) : ""; } }

		/// <summary>A new texture of the image read (PNG) at each call; data that is not one gives an
		/// 8x8 blank texture, as Unity gives its stand-in picture.</summary>
		public Texture2D texture
		{
			get
			{
				Texture2D tex = new Texture2D(2, 2);
				return tex.LoadImage(bytes) ? tex : new Texture2D(8, 8);
			}
		}

		public void Dispose() {}
	}
}
