/*
 * Binds TrackingManager to a list of TrackingModule entries and supplies a module whose lifecycle
 * callbacks do nothing.
 */
using UnityEngine;

namespace Belravio
{
	public class TrackingManager : MultiModuleManagerBase<TrackingManager, TrackingModule>
	{
	}

	public class DummyTrackingModule : CallbackObject, ManagerModule, TrackingModule
	{
		public void OnInitialize()
		{
		}
		public void OnPause()
		{
		}
		public void OnResume()
		{
		}
		public void OnQuit()
		{
		}
	}
}
