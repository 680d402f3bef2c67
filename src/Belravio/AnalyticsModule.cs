/*
 * Declares an analytics contract for named events with optional parameters, screens, errors given
 * as text or exceptions, and user properties and ids, plus inherited lifecycle hooks.
 */
using System;

namespace Belravio
{
	public interface AnalyticsModule : CallbackObject, ManagerModule
	{
		void LogEvent(string name);
		void LogEvent(string name, params AnalyticsParameter[] parameters);
		void LogScreen(string screen);
		void LogError(string name, string error);
		void LogError(string name, Exception exception);
		void SetUserProperty(string name, string property);
		void SetUserId(string userId);
	}
}
