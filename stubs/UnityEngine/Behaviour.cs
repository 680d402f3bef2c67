// Stand-in for the Unity engine: Behaviour and MonoBehaviour (messages are found by name, see Loop.cs),
// coroutines and what they can wait for.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		[SerializeField]
		internal bool m_Enabled = true;

		public bool enabled
		{
			get => m_Enabled;
			set
			{
				if (m_Enabled != value)
				{
					m_Enabled = value;
					if (this is MonoBehaviour mb && mb.awoken && !mb.destroyed && gameObject.activeInHierarchy)
					{
						Engine.Send(mb, value ? "OnEnable" : "OnDisable");
					}
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
		// Created while Awake is deferred (a scene builder, a copy being made, the host outside a frame).
		internal bool pending;

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

		public void StopCoroutine(IEnumerator routine) => Engine.StopRoutines(co => co.owner == this && co.root == routine);

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null)
			{
				routine.done = true;
			}
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator root;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		// What it waits for: null (a frame), a wait instruction, an AsyncOperation or another Coroutine.
		internal object wait;
		internal int frame;
		internal double until;
		internal bool done;

		internal bool Ready(bool endOfFrame)
		{
			if (wait is WaitForEndOfFrame)
			{
				return endOfFrame;
			}
			if (endOfFrame || Engine.frame < frame)
			{
				return false;
			}
			return wait is AsyncOperation op ? op.isDone : wait is Coroutine co ? co.done : Engine.Now >= until - 1e-9;
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForSecondsRealtime
	{
		internal readonly float seconds;

		public WaitForSecondsRealtime(float time)
		{
			seconds = time;
		}
	}

	public sealed class WaitForEndOfFrame
	{
	}

	public class AsyncOperation
	{
		internal AsyncOperation()
		{
		}

		public bool isDone { get; private set; }

		internal void Complete()
		{
			isDone = true;
		}
	}
}
