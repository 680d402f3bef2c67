/*
 * Lazily creates one module object per type. On the first request it runs the module's
 * OnInitialize and registers it with ManagersBehaviour; later requests for that type return the
 * same cached object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Belravio
{
	public class ManagerModuleCache
	{
		private static Dictionary<Type, ManagerModule> moduleCache = new Dictionary<Type, ManagerModule>();
		
		///<summary>
		/// モジュールを取得する
		///</summary>
		public static T GetModule<T>() where T : ManagerModule, new()
		{
			var t = typeof(T);

			if (!moduleCache.ContainsKey(t))
			{
				moduleCache[t] = new T();
				moduleCache[t].OnInitialize();
				ManagersBehaviour.RegisterCallbackObject(moduleCache[t]);
			}

			// The cast always matches, because the key is typeof(T) and the stored object was
			// created as T.
			return (T) moduleCache[t];
		}
	}
}
