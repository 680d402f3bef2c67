using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Belravio
{	
	///<summary>
	/// アナリティクス管理クラス
	///</summary>
	public class AnalyticsManager : MultiModuleManagerBase<AnalyticsManager, AnalyticsModule>
	{
		///<summary>
		/// イベントログ送信
		///</summary>
		///<param name="name">イベント名</param>
		public void LogEvent(string name)
		{
			// Sends each call to every registered module in list order. An exception in one module
			// stops the ones after it.
			Modules.ForEach(m => { m.LogEvent(name); });
		}

		///<summary>
		/// イベントログ送信（パラメータ付き
		///</summary>
		///<param name="name">イベント名</param>
		///<param name="parameters">パラメータの配列</param>
		public void LogEvent(string name, params AnalyticsParameter[] parameters)
		{
			Modules.ForEach(m => { m.LogEvent(name, parameters); });
		}

		///<summary>
		/// スクリーン送信
		///</summary>
		///<param name="screen">スクリーン名</param>
		public void LogScreen(string screen)
		{
			Modules.ForEach(m => { m.LogScreen(screen); });
		}

		///<summary>
		/// エラーログ送信
		///</summary>
		///<param name="name">エラーログ名</param>
		///<param name="error">文字列</param>
		public void LogError(string name, string error)
		{
			Modules.ForEach(m => { m.LogError(name, error); });
		}

		///<summary>
		/// エラーログ送信
		///</summary>
		///<param name="name">エラーログ名</param>
		///<param name="exception">Exception</param>
		public void LogError(string name, Exception exception)
		{
			Modules.ForEach(m => { m.LogError(name, exception); });
		}
		
		///<summary>
		/// ユーザープロパティ設定
		///</summary>
		///<param name="name">ユーザープロパティ名</param>
		///<param name="property">プロパティ値</param>
		public void SetUserProperty(string name, string property)
		{
			Modules.ForEach(m => { m.SetUserProperty(name, property); });
		}

		///<summary>
		/// ユーザーID設定
		///</summary>
		///<param name="userId">ユーザーID</param>
		public void SetUserId(string userId)
		{
			Modules.ForEach(m => { m.SetUserId(userId); });
		}
	}
}
