// Stand-in for the Unity engine (UnityEngine): WWW. It looks a file:// URL up at once (there is no
// network: other URLs give an error); a coroutine that yields it goes on the next frame. Its texture
// is blank: nothing decodes the picture, as nothing draws it.
using System;
using System.IO;

namespace UnityEngine
{
	public class WWW
	{
		public string error { get; private set; }
		public bool isDone { get { return true; } }

		public WWW(string url)
		{
			if (!url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) { error = "Couldn't resolve host"; return; }
			string path = url.Substring("file://".Length);
			// "file:///C:/x" on Windows; elsewhere "file:///" before an absolute path leaves extra slashes, which do no harm.
			if (path.Length > 2 && path[0] == '/' && path[2] == ':') path = path.Substring(1);
			if (!File.Exists(path)) error = "Couldn't open file " + path;
		}

		public Texture2D texture { get { return new Texture2D(2, 2); } }
	}
}
