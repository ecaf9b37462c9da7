// Stand-in for the Unity engine: Debug, log lines written to standard output.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Log("Error: " + (message == null ? "Null" : message.ToString())); }
	}
}
