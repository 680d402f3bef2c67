// Stand-in for the Unity player: what the host (the example program, the tests) calls to build scenes and
// prefabs, run frames, feed the touch screen and print what a person would see or hear.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class EngineHost
	{
		static TextWriter output;

		public static TextWriter Output
		{
			get => output ?? Console.Out;
			set => output = value;
		}

		public static void Print(string kind, string text) => Output.WriteLine("[" + kind + "] " + text);

		// build() creates the scene's objects while it loads; their Awake/OnEnable run after it returns.
		public static void RegisterScene(string name, Action build) => Engine.builders[name] = build;

		// Marks go and its children as an asset (a prefab): in no scene, no messages, found by no lookup,
		// kept through every unload and Reset; Object.Instantiate makes live copies of it.
		public static GameObject Prefab(GameObject go)
		{
			go.asset = true;
			go.ownScene = null;
			return go;
		}

		public static void Start(string firstScene)
		{
			Engine.Enter();
			try
			{
				Engine.Load(firstScene, LoadSceneMode.Single);
			}
			finally
			{
				Engine.runDepth--;
			}
		}

		public static void Frame() => Engine.Frame();

		public static void RunSeconds(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds * Engine.FrameRate - 1e-4);
			for (int i = 0; i < frames; i++)
			{
				Engine.Frame();
			}
		}

		// The touch Input reports during the next Frame() only.
		public static void SetTouch(Vector2 screenPos, TouchPhase phase) => Input.next = new Touch { position = screenPos, phase = phase };

		public static void ClearTouches() => Input.next = null;

		public static void SendPause(bool paused) => Engine.SendToAll("OnApplicationPause", paused);

		public static void Quit()
		{
			Engine.SendToAll("OnApplicationQuit");
			PlayerPrefs.Save();
		}

		// Destroys every object (prefabs stay), unloads every scene and sets time back to 0, as a restart
		// would; registered scene builders and sceneLoaded subscribers stay. PlayerPrefs are read again.
		public static void Reset()
		{
			Engine.Reset();
			PlayerPrefs.Reload();
		}

		public static IEnumerable<GameObject> AllLiveObjects()
		{
			var list = new List<GameObject>();
			foreach (GameObject go in Engine.objects)
			{
				if (!go.destroyed && go.transform.parentT == null && !go.asset)
				{
					Engine.Collect(go, list);
				}
			}
			return list;
		}
	}
}
