// Stand-in for the Unity engine (UnityEngine): WWW. It reads file:// URLs at once (there is no
// network: other URLs give an error); a coroutine that yields it goes on the next frame.
using System;
using System.IO;

namespace UnityEngine
{
	public class WWW
	{
		byte[] data;

		public string error { get; private set; }
		public bool isDone { get { return true; } }

		public WWW(string url)
		{
			if (!url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) { error = "Couldn't resolve host"; return; }
			string path = url.Substring("file://".Length);
			// "file:///C:/x" on Windows; elsewhere "file:///" before an absolute path leaves extra slashes, which do no harm.
			if (path.Length > 2 && path[0] == '/' && path[2] == ':') path = path.Substring(1);
			try { data = File.ReadAllBytes(path); }
			catch (Exception e) { error = e is FileNotFoundException || e is DirectoryNotFoundException ? "Couldn't open file " + path : e.Message; }
		}

		/// <summary>A new texture of the image read (PNG) at each call; data that is not one gives an
		/// 8x8 blank texture, as Unity gives its stand-in picture.</summary>
		public Texture2D texture
		{
			get
			{
				Texture2D tex = new Texture2D(2, 2);
				return tex.LoadImage(data) ? tex : new Texture2D(8, 8);
			}
		}
	}
}
