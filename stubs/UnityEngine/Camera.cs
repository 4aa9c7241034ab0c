// Stand-in for the Unity engine (UnityEngine): Camera, Screen and Cursor. Nothing is drawn; a camera
// answers the screen/world conversions by its perspective on a Screen.width x Screen.height screen.
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		const float near = 0.3f; // Unity's default near clip plane
		public float fieldOfView = 60f;
		public RenderTexture targetTexture;

		/// <summary>The enabled camera on an active object tagged "MainCamera", else the first enabled
		/// camera; with none, the level's main camera as its scene would have held it.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
					foreach (Camera c in go.GetComponents<Camera>()) if (c.enabled) return c;
				foreach (Component c in Engine.components)
				{
					Camera cam = c as Camera;
					if (cam != null && !cam.dead && cam.enabled && cam.gameObject.activeInHierarchy) return cam;
				}
				return GameObject.FindWithTag("MainCamera").GetComponent<Camera>();
			}
		}

		public void Render() {}

		// Half the view's height and width at distance 1.
		float HalfHeight { get { return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }
		float HalfWidth { get { return HalfHeight * Screen.width / Screen.height; } }

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float d = local.z == 0f ? 1f : local.z;
			return new Vector3(0.5f + local.x / (HalfWidth * d) * 0.5f, 0.5f + local.y / (HalfHeight * d) * 0.5f, local.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Vector3 local = new Vector3((position.x - 0.5f) * 2f * HalfWidth * position.z, (position.y - 0.5f) * 2f * HalfHeight * position.z, position.z);
			return transform.position + transform.rotation * local;
		}

		/// <summary>The ray from the camera's near plane through a screen point.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 origin = ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, near));
			return new Ray(origin, origin - transform.position);
		}
	}

	public sealed class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static bool showCursor = true;
	}

	public enum CursorMode { Auto, ForceSoftware }

	public sealed class Cursor
	{
		internal static Texture2D texture;
		internal static Vector2 hotspot;

		/// <summary>Sets the pointer's picture (null: the system arrow); it is kept, not shown.</summary>
		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
		{
			Cursor.texture = texture; Cursor.hotspot = hotspot;
		}
	}

	// Host.Reset puts the screen, the pointer's picture, the listener volume and the render target back to their start values.
	static class DisplayDefaults
	{
		[ModuleInitializer]
		internal static void Hook()
		{
			Host.Resetting += () =>
			{
				Screen.width = 1280; Screen.height = 720; Screen.showCursor = true;
				Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
				AudioListener.volume = 1f;
				RenderTexture.active = null;
			};
		}
	}
}
