// Stand-in for the Unity engine (UnityEngine): Camera, Screen and Cursor. Nothing is drawn; a camera
// keeps its settings and answers the screen/world conversions by its projection on a
// Screen.width x Screen.height screen.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public float depth;
		public int cullingMask = -1;
		public Color backgroundColor = new Color(0.192f, 0.302f, 0.475f, 0f);
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public RenderTexture targetTexture;

		/// <summary>The enabled camera on an active object tagged "MainCamera", else the first enabled
		/// camera; with none, the level's main camera as its scene would have held it.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
					foreach (Camera c in go.GetComponents<Camera>()) if (c.enabled) return c;
				Camera[] all = allCameras;
				if (all.Length > 0) return all[0];
				return GameObject.FindWithTag("MainCamera").GetComponent<Camera>();
			}
		}

		/// <summary>The enabled cameras on active objects.</summary>
		public static Camera[] allCameras
		{
			get
			{
				List<Camera> r = new List<Camera>();
				foreach (Component c in Engine.components)
				{
					Camera cam = c as Camera;
					if (cam != null && !cam.dead && cam.enabled && cam.gameObject.activeInHierarchy) r.Add(cam);
				}
				return r.ToArray();
			}
		}

		public float pixelWidth { get { return Screen.width * rect.width; } }
		public float pixelHeight { get { return Screen.height * rect.height; } }
		public Rect pixelRect { get { return new Rect(Screen.width * rect.x, Screen.height * rect.y, pixelWidth, pixelHeight); } }
		public float aspect { get { return pixelHeight > 0f ? pixelWidth / pixelHeight : 1f; } }

		public void Render() {}

		// Half the view's height and width at distance 1 (perspective) or in units (orthographic).
		float HalfHeight { get { return orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float hh = HalfHeight, hw = hh * aspect;
			float scale = orthographic || local.z == 0f ? 1f : local.z;
			return new Vector3(0.5f + local.x / (hw * scale) * 0.5f, 0.5f + local.y / (hh * scale) * 0.5f, local.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float hh = HalfHeight, hw = hh * aspect;
			float scale = orthographic ? 1f : position.z;
			Vector3 local = new Vector3((position.x - 0.5f) * 2f * hw * scale, (position.y - 0.5f) * 2f * hh * scale, position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			Rect p = pixelRect;
			return new Vector3((position.x - p.x) / p.width, (position.y - p.y) / p.height, position.z);
		}

		public Vector3 ViewportToScreenPoint(Vector3 position)
		{
			Rect p = pixelRect;
			return new Vector3(p.x + position.x * p.width, p.y + position.y * p.height, position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }
		public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }

		/// <summary>The ray from the near plane through a screen point.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 v = ScreenToViewportPoint(position);
			Vector3 near = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
			Vector3 dir = orthographic ? transform.rotation * Vector3.forward : near - transform.position;
			return new Ray(near, dir);
		}
		public Ray ViewportPointToRay(Vector3 position) { return ScreenPointToRay(ViewportToScreenPoint(position)); }
	}

	public sealed class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static bool fullScreen;
		public static bool showCursor = true;
		public static bool lockCursor;
		public static float dpi = 96f;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width; Screen.height = height; Screen.fullScreen = fullscreen;
		}
	}

	public enum CursorMode { Auto, ForceSoftware }

	public sealed class Cursor
	{
		internal static Texture2D texture;
		internal static Vector2 hotspot;
		internal static CursorMode mode;

		/// <summary>Sets the pointer's picture (null: the system arrow); it is kept, not shown.</summary>
		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
		{
			Cursor.texture = texture; Cursor.hotspot = hotspot; mode = cursorMode;
		}
	}

	// Host.Reset puts the screen, the pointer's picture, the listener and the render target back to their start values.
	static class DisplayDefaults
	{
		[ModuleInitializer]
		internal static void Hook()
		{
			Host.Resetting += () =>
			{
				Screen.width = 1280; Screen.height = 720; Screen.fullScreen = false; Screen.showCursor = true; Screen.lockCursor = false;
				Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
				AudioListener.volume = 1f; AudioListener.pause = false;
				RenderTexture.active = null;
			};
		}
	}
}
