// Stand-in for Unity's UnityEngine.Debug: one line per call on standard output.
using System;

namespace UnityEngine {
	public static class Debug {
		public static void Log(object message) { Console.Out.WriteLine(message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogError(object message) { Console.Out.WriteLine("Error: " + message); }
		public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + message); }
	}
}
