/*
 * Declares the pause, resume and quit hooks that module interfaces inherit.
 */
namespace Belravio
{
	public interface CallbackObject
	{
		void OnPause();
		void OnResume();
		void OnQuit();
	}
}
