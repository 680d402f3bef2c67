/*
 * Adds an initialization hook on top of the pause, resume and quit callbacks.
 */
namespace Belravio
{
	public interface ManagerModule : CallbackObject
	{
		void OnInitialize();
	}
}
