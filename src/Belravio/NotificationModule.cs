namespace Belravio
{
	/// <summary>
	/// Module interface of NotificationManager.
	/// </summary>
	public interface NotificationModule : ManagerModule
	{
	}
}
