// Stands in for Thread Ninja (CielaSpike): coroutines that hop between a background thread and
// the main thread. Here every part runs on the frame loop: a task steps its coroutine inside the
// engine's coroutine runner, takes the JumpBack/JumpToUnity markers without waiting, and hands
// every other yielded value (null, WaitForSeconds, nested coroutines) to the runner as usual.
// The order of work is the same as with threads, and deterministic.
using System;
using System.Collections;
using UnityEngine;

namespace CielaSpike
{
	public static class Ninja
	{
		/// <summary>Yielded to continue on the background thread.</summary>
		public static readonly object JumpBack = new object();

		/// <summary>Yielded to continue on the main thread.</summary>
		public static readonly object JumpToUnity = new object();
	}

	public class Task : IEnumerator
	{
		readonly IEnumerator routine;
		bool done;

		internal Task(IEnumerator routine)
		{
			this.routine = routine;
		}

		public object Current
		{
			get { return routine.Current; }
		}

		public bool MoveNext()
		{
			if (done)
				return false;
			try
			{
				while (routine.MoveNext())
				{
					if (routine.Current != Ninja.JumpBack && routine.Current != Ninja.JumpToUnity)
						return true;
				}
			}
			catch (Exception e)
			{
				// As with a failed background thread, the task ends and its waiters go on.
				Debug.LogError("Thread Ninja task failed: " + e);
			}
			done = true;
			return false;
		}

		public void Reset()
		{
			throw new NotSupportedException();
		}

		/// <summary>Yield this to wait until the task has finished.</summary>
		public IEnumerator Wait()
		{
			while (!done)
				yield return null;
		}
	}

	public static class ThreadNinjaMonoBehaviourExtensions
	{
		public static Coroutine StartCoroutineAsync(this MonoBehaviour behaviour, IEnumerator routine, out Task task)
		{
			task = new Task(routine);
			return behaviour.StartCoroutine(task);
		}
	}
}
