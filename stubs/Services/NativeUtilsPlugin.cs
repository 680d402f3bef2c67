// Stand-in for the device's native utility plug-in: sizes come from Screen, alerts are printed as "[alert] ...".
using UnityEngine;

namespace Belravio
{
	public static class NativeUtilsPlugin
	{
		public static int GetWidth()
		{
			return Screen.width;
		}

		public static int GetHeight()
		{
			return Screen.height;
		}

		public static string GetVersion()
		{
			return fill.Version.BundleVersion;
		}

		public static string GetBuildNumber()
		{
			return fill.Version.AndroidVersionCode.ToString();
		}

		public static void Alert(string title, string message)
		{
			EngineHost.Print("alert", title + ": " + message);
		}
	}
}
