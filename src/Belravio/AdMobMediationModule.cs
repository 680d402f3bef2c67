/*
 * Lifecycle callbacks plus a hook that attaches network-specific extras to an ad request.
 */
namespace Belravio
{
	public interface AdMobMediationModule
	{
		void OnPause();
		void OnResume();
		void OnQuit();

		void OnInitialize();
		void RegisterAdNetworkExtras(object adRequest, AppConfig.AdMobAdUnitConfig adConfig);
	}
}
