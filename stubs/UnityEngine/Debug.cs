// Stand-in for the Unity engine: the console log (to standard output) and gizmo drawing (nothing to draw on).
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(Text(message));
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + Text(message));
		}

		internal static void LogException(Exception exception)
		{
			Console.WriteLine("Exception: " + exception);
		}

		static string Text(object message)
		{
			return message == null ? "Null" : message.ToString();
		}
	}

	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;

		public static void DrawLine(Vector3 from, Vector3 to)
		{
		}
	}
}
