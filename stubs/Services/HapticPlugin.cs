// Stand-in for the device's haptic feedback plug-in: each feedback is printed as "[haptic] <type>".
using UnityEngine;

namespace Haptic
{
	public enum FeedBackType
	{
		NortificationSuccess,
	}

	public static class HapticPlugin
	{
		public static void Generate(FeedBackType type)
		{
			EngineHost.Print("haptic", type.ToString());
		}
	}
}
