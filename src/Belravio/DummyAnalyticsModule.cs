/*
 * An analytics module whose logging, user-property and lifecycle methods return without doing
 * anything. AnalyticsManager can send to it alongside other modules with no effect.
 */
using System;
using UnityEngine;

namespace Belravio
{
	///<summary>
	/// アナリティクスのダミー実装クラス
	///</summary>
	public class DummyAnalyticsModule : AnalyticsModule
	{
		public void LogEvent(string name)
		{
		}

		public void LogEvent(string name, params AnalyticsParameter[] parameters)
		{
		}

		public void LogScreen(string screen)
		{
		}

		public void LogError(string name, string error)
		{
		}
        
		public void LogError(string name, Exception exception)
		{
		}

		public void SetUserProperty(string name, string property)
		{
		}

		public void SetUserId(string userId)
		{
		}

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
