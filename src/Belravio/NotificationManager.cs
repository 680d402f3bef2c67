/*
 * Binds NotificationManager to one NotificationModule and supplies a module whose lifecycle
 * callbacks do nothing.
 */
using UnityEngine;

namespace Belravio
{
	public class NotificationManager : ModuleManagerBase<NotificationManager, NotificationModule>
	{
	}

	public class DummyNotificationModule : CallbackObject, ManagerModule, NotificationModule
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
