// Stand-in for the Unity engine (UnityEngine): renderers. Nothing is drawn; a renderer keeps its
// materials with Unity's instancing: the first read of material/materials gives per-renderer copies
// named "<name> (Instance)", later reads the same copies.
namespace UnityEngine
{
	public abstract class Renderer : Component
	{
		Material[] mats;
		public bool enabled = true;

		// A renderer of the scene has its material; a blank one gets a blank material named after its object.
		Material[] Mats
		{
			get
			{
				if (mats == null)
				{
					Material m = new Material(Shader.Find("Diffuse"));
					m.name = gameObject != null ? gameObject.name : "";
					mats = new Material[] { m };
				}
				return mats;
			}
		}

		Material Instance(Material m)
		{
			if (m == null || m.owner == this) return m;
			Material copy = new Material(m);
			copy.name = m.name + " (Instance)";
			copy.owner = this;
			return copy;
		}

		public Material material
		{
			get
			{
				if (Mats.Length == 0) return null;
				Material m = Instance(Mats[0]);
				if (m != Mats[0]) { Material[] a = (Material[])Mats.Clone(); a[0] = m; mats = a; }
				return m;
			}
		}

		public Material[] materials
		{
			get
			{
				Material[] a = (Material[])Mats.Clone();
				for (int i = 0; i < a.Length; i++) a[i] = Instance(a[i]);
				mats = a;
				return (Material[])a.Clone();
			}
			set { mats = (Material[])value.Clone(); }
		}
	}

	public class MeshRenderer : Renderer {}

	public class SkinnedMeshRenderer : Renderer {}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	/// <summary>A blank sprite asset.</summary>
	public class Sprite : Object {}
}
