/*
 * Builds a manager's static Instance with Initialize and attaches modules from ManagerModuleCache,
 * either one Module or a Modules list that AddModule extends, so Initialize must run before
 * AddModule. A persistent GameObject carrying ManagersBehaviour is made on the first callback
 * registration and forwards Unity pause, resume and quit events to each registered callback
 * object.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace Belravio
{
	public class ModuleManagerBase<T, MT1> : ManagerBase<T> where T : ModuleManagerBase<T, MT1>, new()
	where MT1 : ManagerModule
	{
		public MT1 Module;

		/// <summary>
		/// Each call makes a new T and replaces Instance, so a Module set by an earlier call is
		/// dropped; init runs before Module is assigned.
		/// </summary>
		public static T Initialize<MT2>() where MT2 : MT1, new()
		{
			Instance = new T();
			Instance.init();
			Instance.Module = ManagerModuleCache.GetModule<MT2>();
			return Instance;
		}
	}

	public class MultiModuleManagerBase<T, MT1> : ManagerBase<T> where T : MultiModuleManagerBase<T, MT1>, new()
	where MT1 : ManagerModule
	{
		public List<MT1> Modules = new List<MT1>();

		public static T Initialize<MT2>() where MT2 : MT1, new()
		{
			Instance = new T();
			Instance.init();

			var module = ManagerModuleCache.GetModule<MT2>();
			Instance.Modules.Add(module);
			return Instance;
		}

		/// <summary>
		/// No duplicate check is made, so adding the same module type twice adds a second entry.
		/// </summary>
		public static void AddModule<MT2>() where MT2 : MT1, new()
		{
			var module = ManagerModuleCache.GetModule<MT2>();
			Instance.Modules.Add(module);
		}
	}

	public class ManagersBehaviour : MonoBehaviour
	{
		static HashSet<CallbackObject> callbackObjects = new HashSet<CallbackObject>();

		public static ManagersBehaviour Instance;

		static void createBehaviorIfNeed()
		{
			if (Instance != null) return;

			GameObject go = new GameObject();
			go.name = "~ManagersBehavior";
			DontDestroyOnLoad(go);
			Instance = go.AddComponent<ManagersBehaviour>();
		}

		public static void RegisterCallbackObject(CallbackObject obj)
		{
			createBehaviorIfNeed();
			callbackObjects.Add(obj);
		}

		public static void UnRegisterCallbackObject(CallbackObject obj)
		{
			callbackObjects.Remove(obj);
		}

		void OnApplicationPause(bool pauseStatus)
		{
			// ToList copies the set first, so a callback that registers or unregisters objects
			// does not change the collection being iterated.
			callbackObjects.ToList().ForEach(o => Debug.Log(o));
			if (pauseStatus)
			{
				callbackObjects.ToList().ForEach(o => o.OnPause());
			}
			else
			{
				callbackObjects.ToList().ForEach(o => o.OnResume());
			}
		}
		void OnApplicationQuit()
		{
			callbackObjects.ToList().ForEach(o => o.OnQuit());
		}
	}
}
