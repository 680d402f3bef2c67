namespace Belravio
{
	/// <summary>
	/// Module interface of TrackingManager.
	/// </summary>
	public interface TrackingModule : ManagerModule
	{
	}
}
