// Stand-in for the Unity engine (UnityEngine): Material and Shader, blank assets that keep what is
// set on them.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

		/// <summary>The shader of that name; there is no shader code, so any name gives a blank one.</summary>
		public static Shader Find(string name)
		{
			Shader s;
			if (!shaders.TryGetValue(name, out s)) { s = new Shader(); s.name = name; shaders[name] = s; }
			return s;
		}
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
		internal Renderer owner; // the renderer whose instance this is

		Material() : this(Shader.Find("Diffuse")) {} // a blank asset
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			color = source.color;
			mainTexture = source.mainTexture;
		}
	}
}
