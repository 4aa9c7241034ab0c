// Stand-in for the Unity engine (UnityEngine): Application. Levels come from the host's level table;
// LoadLevel takes effect at the end of the frame; Quit runs OnApplicationQuit, which may CancelQuit.
namespace UnityEngine
{
	public enum RuntimePlatform { OSXPlayer, WindowsPlayer, IPhonePlayer, Android, LinuxPlayer }

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		public static int loadedLevel { get; internal set; } = -1;
		public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }
		public static string persistentDataPath { get { return Host.PersistentDataPath; } }
		public static string streamingAssetsPath { get { return Host.StreamingAssetsPath; } }

		public static void LoadLevel(string name)
		{
			int index = Engine.levels.FindIndex(l => l.Key == name);
			if (index < 0) Engine.Error("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			else LoadLevel(index);
		}

		public static void LoadLevel(int index)
		{
			if (index < 0 || index >= Engine.levels.Count) { Engine.Error("Level " + index + " couldn't be loaded because it has not been added to the build settings."); return; }
			Engine.RequestLevel(index);
		}

		public static void Quit() { if (Engine.inFrame) Engine.quitRequested = true; else Engine.Quit(); }
		public static void CancelQuit() { Engine.quitCancelled = true; }
	}
}
