// Stand-in for Unity's Debug: log lines go to the host, which prints them; drawing does nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum LogType {
		Error,
		Assert,
		Warning,
		Log,
		Exception
	}

	public static class Debug {
		/// <summary>Every line logged since the last reset, for the host and the tests.</summary>
		public static List<string> lines = new List<string>();
		public static event Action<LogType, string> Logged;

		static void Write(LogType type, string text) {
			lines.Add(text);
			if (Logged != null) Logged(type, text);
		}

		public static void Log(object message) {
			Write(LogType.Log, message == null ? "Null" : message.ToString());
		}

		/// <summary>
		/// The context is ignored; in Unity it links the message to that object in the editor's
		/// console.
		/// </summary>
		public static void Log(object message, Object context) {
			Log(message);
		}

		public static void LogWarning(object message) {
			Write(LogType.Warning, message == null ? "Null" : message.ToString());
		}

		public static void LogWarning(object message, Object context) {
			LogWarning(message);
		}

		public static void LogError(object message) {
			Write(LogType.Error, message == null ? "Null" : message.ToString());
		}

		public static void LogError(object message, Object context) {
			LogError(message);
		}

		public static void LogException(Exception e) {
			Write(LogType.Exception, e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		public static void DrawRay(Vector3 start, Vector3 dir) {
		}

		public static void DrawRay(Vector3 start, Vector3 dir, Color color) {
		}

		public static void DrawLine(Vector3 start, Vector3 end) {
		}

		public static void DrawLine(Vector3 start, Vector3 end, Color color) {
		}
	}
}
