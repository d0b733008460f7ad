// Stand-in for Unity's MonoBehaviour, coroutines and yield instructions: stepped by Host.Frame.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		// Runs the routine at once up to its first yield; the rest is stepped by the frames.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because " + name + " is inactive"); return null; }
			var c = new Coroutine(this, routine);
			Host._coroutines.Add(c);
			c.Step();
			return c;
		}

		public void Invoke(string methodName, float time) { Host._invokes.Add(new Host.Invocation { owner = this, method = methodName, at = Time.time + time }); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float _seconds;
		public WaitForSeconds(float seconds) { _seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour _owner;
		readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
		object _wait;
		float _until;
		int _frame;
		internal bool _done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { _owner = owner; _stack.Push(routine); }

		// Whether what it last yielded is over (never within the frame it yielded in).
		internal bool Ready
		{
			get
			{
				if (_done || Time.frameCount == _frame) return false;
				if (_wait is WaitForSeconds) return Time.time >= _until;
				if (_wait is Coroutine c) return c._done;
				if (_wait is AsyncOperation a) return a.isDone;
				if (_wait is WWW w) return w.isDone;
				return true;
			}
		}

		// A coroutine waiting on this one goes on at once.
		void Finish()
		{
			_done = true;
			foreach (var c in Host._coroutines.ToArray()) if (c._wait == this && !c._done) { c._wait = null; c.Step(); }
		}

		internal void Step()
		{
			_frame = Time.frameCount;
			while (!_done)
			{
				IEnumerator top = _stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (System.Exception e) { Debug.LogException(e); _done = true; return; }
				if (!more)
				{
					_stack.Pop();
					if (_stack.Count == 0) Finish();
					continue;
				}
				if (top.Current is IEnumerator inner) { _stack.Push(inner); continue; }
				_wait = top.Current;
				if (_wait is WaitForSeconds s) _until = Time.time + s._seconds;
				return;
			}
		}
	}
}
