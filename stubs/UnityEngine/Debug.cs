// Stand-in for the Unity engine (UnityEngine): Debug, printing through Host.Log; errors and exceptions
// are also counted in Host.Errors, as Unity's console counts them.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		static string Text(object message) { return message == null ? "Null" : message.ToString(); }
		public static void Log(object message) { Host.Log(Text(message)); }
		public static void LogError(object message) { Engine.Error(Text(message)); }
		public static void LogException(Exception exception) { Engine.Report(exception); }
	}
}
