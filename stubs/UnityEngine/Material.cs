// Stand-in for the Unity engine (UnityEngine): Material and Shader, blank assets that keep the
// properties set on them (color is "_Color", mainTexture "_MainTex").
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
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		Dictionary<string, float> floats = new Dictionary<string, float>();
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

		public Shader shader;
		public int renderQueue = 2000;
		internal Renderer owner; // the renderer whose instance this is

		Material() : this(Shader.Find("Diffuse")) {} // a blank asset
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			renderQueue = source.renderQueue;
			colors = new Dictionary<string, Color>(source.colors);
			textures = new Dictionary<string, Texture>(source.textures);
			floats = new Dictionary<string, float>(source.floats);
			offsets = new Dictionary<string, Vector2>(source.offsets);
			scales = new Dictionary<string, Vector2>(source.scales);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }

		public bool HasProperty(string propertyName) { return colors.ContainsKey(propertyName) || textures.ContainsKey(propertyName) || floats.ContainsKey(propertyName); }
		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
		public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : Color.white; }
		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
		public Texture GetTexture(string propertyName) { Texture t; return textures.TryGetValue(propertyName, out t) ? t : null; }
		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
		public float GetFloat(string propertyName) { float f; return floats.TryGetValue(propertyName, out f) ? f : 0f; }
		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
		public Vector2 GetTextureOffset(string propertyName) { Vector2 v; return offsets.TryGetValue(propertyName, out v) ? v : Vector2.zero; }
		public void SetTextureScale(string propertyName, Vector2 scale) { scales[propertyName] = scale; }
		public Vector2 GetTextureScale(string propertyName) { Vector2 v; return scales.TryGetValue(propertyName, out v) ? v : Vector2.one; }
	}
}
