// Stand-in for the Unity engine: UnityEngine.SceneManagement. A scene's objects come from the builder the host
// registered under its name (EngineHost.RegisterScene); loads and unloads complete on the frame loop (Loop.cs).
using System;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single,
		Additive
	}

	public struct Scene
	{
		readonly SceneData data;

		internal Scene(SceneData data)
		{
			this.data = data;
		}

		public string name => data?.name;
	}

	public static class SceneManager
	{
		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		internal static void RaiseLoaded(Scene scene, LoadSceneMode mode)
		{
			try
			{
				sceneLoaded?.Invoke(scene, mode);
			}
			catch (Exception e)
			{
				Engine.Report(e);
			}
		}

		static bool Known(string sceneName)
		{
			if (Engine.builders.ContainsKey(sceneName))
			{
				return true;
			}
			Console.Error.WriteLine("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
			return false;
		}

		public static Scene GetActiveScene() => new Scene(Engine.active);

		// Completes at the start of the next frame.
		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			if (Known(sceneName))
			{
				Engine.loads.Add((sceneName, mode));
			}
		}

		// Done at the end of the frame.
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			if (!Known(sceneName))
			{
				return null;
			}
			var op = new AsyncOperation();
			Engine.sceneOps.Add((sceneName, mode, null, op));
			return op;
		}

		public static AsyncOperation UnloadSceneAsync(string sceneName)
		{
			SceneData scene = Engine.loaded.Find(s => s.name == sceneName);
			if (scene == null)
			{
				throw new ArgumentException("Scene to unload is invalid");
			}
			var op = new AsyncOperation();
			Engine.sceneOps.Add((sceneName, LoadSceneMode.Single, scene, op));
			return op;
		}
	}
}
