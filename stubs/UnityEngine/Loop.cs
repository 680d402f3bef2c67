// Stand-in for the Unity engine: the player loop (one thread, simulated time at 60 frames a second),
// messages found by name like Unity (any visibility, inherited too), coroutines, deferred destruction,
// scene loading; and Time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Time
	{
		public static float time => (float)Engine.Now;
		public static float unscaledTime => (float)Engine.Now;
		public static float deltaTime => 1f / Engine.FrameRate;
		/// <summary>
		/// Simulated frame time that moves only when a frame runs, unlike Unity, where
		/// realtimeSinceStartup is wall-clock time that also advances within a frame.
		/// </summary>
		public static float realtimeSinceStartup => (float)Engine.Now;
	}

	internal sealed class SceneData
	{
		internal string name;
	}

	internal static class Engine
	{
		internal const int FrameRate = 60;

		internal static int frame;
		internal static double Now => frame / (double)FrameRate;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		// Behaviours whose Awake/OnEnable wait, in creation order.
		internal static readonly List<MonoBehaviour> pending = new List<MonoBehaviour>();
		internal static readonly List<(Object obj, double time)> destroyQueue = new List<(Object, double)>();

		internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		internal static readonly List<SceneData> loaded = new List<SceneData>();
		internal static readonly SceneData kept = new SceneData { name = "DontDestroyOnLoad" };
		internal static SceneData active;
		// The scene whose builder is running: objects created now belong to it.
		internal static SceneData buildScene;
		// LoadScene: done at the next frame's start; LoadSceneAsync and UnloadSceneAsync: at the frame's end.
		internal static readonly List<(string name, LoadSceneMode mode)> loads = new List<(string, LoadSceneMode)>();
		internal static readonly List<(string name, LoadSceneMode mode, SceneData unload, AsyncOperation op)> sceneOps = new List<(string, LoadSceneMode, SceneData, AsyncOperation)>();

		// Inside the engine's own calls (a frame, a load, a pause...): Awake runs at once unless deferred.
		internal static int runDepth;
		internal static int deferDepth;
		internal static bool Deferring => deferDepth > 0 || runDepth == 0;

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static void Report(Exception e) => Console.Error.WriteLine(e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e);

		internal static void Send(MonoBehaviour mb, string message, params object[] args)
		{
			Type type = mb.GetType();
			if (!methods.TryGetValue((type, message), out MethodInfo method))
			{
				for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					method = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
						m => m.Name == message && m.GetParameters().Length == args.Length);
				}
				methods[(type, message)] = method;
			}
			if (method == null)
			{
				return;
			}
			try
			{
				if (method.Invoke(mb, args) is IEnumerator routine)
				{
					mb.StartCoroutine(routine);
				}
			}
			catch (Exception e)
			{
				Report(e);
			}
		}

		internal static void Added(MonoBehaviour mb)
		{
			behaviours.Add(mb);
			if (Deferring)
			{
				mb.pending = true;
				pending.Add(mb);
			}
			else if (mb.gameObject.activeInHierarchy && !mb.gameObject.IsAsset)
			{
				Wake(mb);
			}
		}

		internal static void Wake(MonoBehaviour mb)
		{
			if (mb.awoken)
			{
				return;
			}
			mb.awoken = true;
			Send(mb, "Awake");
			if (mb.m_Enabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
			{
				Send(mb, "OnEnable");
			}
		}

		// Awake/OnEnable, in creation order, for the deferred behaviours from index mark on.
		internal static void Flush(int mark)
		{
			if (pending.Count <= mark)
			{
				return;
			}
			List<MonoBehaviour> list = pending.GetRange(mark, pending.Count - mark);
			pending.RemoveRange(mark, list.Count);
			list.ForEach(mb => mb.pending = false);
			foreach (MonoBehaviour mb in list)
			{
				if (!mb.destroyed && mb.gameObject.activeInHierarchy && !mb.gameObject.IsAsset)
				{
					Wake(mb);
				}
			}
		}

		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			if (go.IsAsset)
			{
				return;
			}
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour mb && !mb.pending && !mb.destroyed)
				{
					if (nowActive)
					{
						if (!mb.awoken)
						{
							Wake(mb);
						}
						else if (mb.m_Enabled)
						{
							Send(mb, "OnEnable");
						}
					}
					else
					{
						if (mb.awoken && mb.m_Enabled)
						{
							Send(mb, "OnDisable");
						}
						StopRoutines(co => co.owner == mb);
					}
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				if (child.gameObject.active)
				{
					ActivationChanged(child.gameObject, nowActive);
				}
			}
		}

		internal static void Collect(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform child in go.transform.children)
			{
				Collect(child.gameObject, list);
			}
		}

		internal static IEnumerable<MonoBehaviour> Behaviours(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour mb)
				{
					yield return mb;
				}
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
			{
				return;
			}
			if (obj is GameObject go)
			{
				var all = new List<GameObject>();
				Collect(go, all);
				foreach (GameObject g in all)
				{
					if (g.activeInHierarchy)
					{
						foreach (MonoBehaviour mb in Behaviours(g))
						{
							if (mb.awoken && mb.m_Enabled)
							{
								Send(mb, "OnDisable");
							}
						}
					}
				}
				foreach (GameObject g in all)
				{
					foreach (MonoBehaviour mb in Behaviours(g))
					{
						if (mb.awoken)
						{
							Send(mb, "OnDestroy");
						}
					}
				}
				foreach (GameObject g in all)
				{
					g.destroyed = true;
					g.components.ForEach(c => c.destroyed = true);
				}
				go.transform.Reparent(null);
			}
			else if (obj is MonoBehaviour mb)
			{
				if (mb.awoken && mb.m_Enabled && mb.gameObject.activeInHierarchy)
				{
					Send(mb, "OnDisable");
				}
				if (mb.awoken)
				{
					Send(mb, "OnDestroy");
				}
				mb.destroyed = true;
				mb.gameObject.components.Remove(mb);
			}
			else if (obj is Component c)
			{
				// Destroying a Transform silently does nothing here, unlike Unity, which logs an
				// error saying that destroying the transform component is not allowed.
				if (!(c is Transform))
				{
					c.destroyed = true;
					c.gameObject.components.Remove(c);
				}
			}
			else
			{
				obj.destroyed = true;
			}
			StopRoutines(co => co.owner.destroyed);
		}

		// Every live root that matches, destroyed now (a scene unloading).
		internal static void DestroyRoots(Predicate<GameObject> match)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.destroyed && go.transform.parentT == null && !go.asset && match(go))
				{
					DestroyNow(go);
				}
			}
		}

		internal static void Compact()
		{
			objects.RemoveAll(go => go.destroyed);
			behaviours.RemoveAll(mb => mb.destroyed);
			routines.RemoveAll(co => co.done);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Console.Error.WriteLine("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = owner, root = routine };
			co.stack.Push(routine);
			routines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopRoutines(Predicate<Coroutine> match)
		{
			foreach (Coroutine co in routines)
			{
				if (match(co))
				{
					co.done = true;
				}
			}
		}

		// Runs the coroutine to its next wait; a nested IEnumerator runs to its end first.
		static void Advance(Coroutine co)
		{
			while (true)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					co.done = true;
					Report(e);
					return;
				}
				if (co.done)
				{
					return;
				}
				if (!more)
				{
					co.stack.Pop();
					if (co.stack.Count == 0)
					{
						co.done = true;
						return;
					}
					continue;
				}
				object wait = top.Current;
				if (wait is IEnumerator inner)
				{
					co.stack.Push(inner);
					continue;
				}
				co.wait = wait;
				co.frame = frame + 1;
				co.until = wait is WaitForSeconds w ? Now + w.seconds : wait is WaitForSecondsRealtime r ? Now + r.seconds : 0;
				return;
			}
		}

		static void StepRoutines(bool endOfFrame)
		{
			foreach (Coroutine co in routines.ToArray())
			{
				if (!co.done && co.Ready(endOfFrame))
				{
					Advance(co);
				}
			}
		}

		static bool Live(MonoBehaviour mb) => !mb.destroyed && mb.awoken && mb.m_Enabled && mb.gameObject.activeInHierarchy;

		// Start goes to the behaviours not started yet, the other messages to those started.
		static void Broadcast(string message)
		{
			bool start = message == "Start";
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (Live(mb) && mb.started != start)
				{
					mb.started = true;
					Send(mb, message);
				}
			}
		}

		// Entering the engine from the host: what the host made outside a frame wakes now.
		internal static void Enter()
		{
			runDepth++;
			if (deferDepth == 0)
			{
				Flush(0);
			}
		}

		internal static void Frame()
		{
			Enter();
			try
			{
				frame++;
				Input.current = Input.next;
				Input.next = null;
				var requested = loads.ToArray();
				loads.Clear();
				foreach (var load in requested)
				{
					Load(load.name, load.mode);
				}
				Broadcast("Start");
				// FixedUpdate runs exactly once per frame here, unlike Unity, which runs it on its
				// own fixed timestep and so may run it zero, one or several times in a frame.
				Broadcast("FixedUpdate");
				Broadcast("Update");
				StepRoutines(false);
				Broadcast("LateUpdate");
				StepRoutines(true);
				List<(Object obj, double time)> due;
				while ((due = destroyQueue.FindAll(entry => Now >= entry.time - 1e-9)).Count > 0)
				{
					destroyQueue.RemoveAll(entry => Now >= entry.time - 1e-9);
					due.ForEach(entry => DestroyNow(entry.obj));
				}
				var ops = sceneOps.ToArray();
				sceneOps.Clear();
				foreach (var op in ops)
				{
					if (op.unload != null)
					{
						Unload(op.unload);
					}
					else
					{
						Load(op.name, op.mode);
					}
					op.op.Complete();
				}
				Input.current = null;
				Compact();
			}
			finally
			{
				runDepth--;
			}
		}

		internal static void Load(string name, LoadSceneMode mode)
		{
			var scene = new SceneData { name = name };
			if (mode == LoadSceneMode.Single)
			{
				DestroyRoots(go => go.ownScene != kept);
				loaded.Clear();
				active = scene;
			}
			loaded.Add(scene);
			int mark = pending.Count;
			SceneData outer = buildScene;
			buildScene = scene;
			deferDepth++;
			try
			{
				builders[name]();
			}
			finally
			{
				deferDepth--;
				buildScene = outer;
			}
			Flush(mark);
			SceneManager.RaiseLoaded(new Scene(scene), mode);
		}

		static void Unload(SceneData scene)
		{
			DestroyRoots(go => go.ownScene == scene);
			loaded.Remove(scene);
			if (active == scene)
			{
				active = loaded.Count > 0 ? loaded[0] : null;
			}
		}

		internal static void SendToAll(string message, params object[] args)
		{
			Enter();
			try
			{
				foreach (MonoBehaviour mb in behaviours.ToArray())
				{
					if (!mb.destroyed && mb.awoken && mb.gameObject.activeInHierarchy)
					{
						Send(mb, message, args);
					}
				}
			}
			finally
			{
				runDepth--;
			}
		}

		internal static void Reset()
		{
			runDepth++;
			try
			{
				DestroyRoots(go => true);
			}
			finally
			{
				runDepth--;
			}
			pending.Clear();
			destroyQueue.Clear();
			loads.Clear();
			sceneOps.Clear();
			loaded.Clear();
			routines.Clear();
			active = null;
			frame = 0;
			Input.current = Input.next = null;
			Random.Reseed();
			Compact();
		}
	}
}
