// Stands in for Unity's coroutine types: Coroutine, YieldInstruction, WaitForSeconds and WaitForEndOfFrame.
// The stand-in frame loop (Host) resumes coroutines after Update, timed waits by
// the fixed frame time, WaitForEndOfFrame at the end of the frame; a yielded IEnumerator or Coroutine is
// waited for until it ends, and anything else waits one frame.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal enum Wait
		{
			Frame,
			Seconds,
			EndOfFrame,
			Routine
		}

		internal readonly MonoBehaviour owner;
		internal readonly Stack<IEnumerator> routines = new Stack<IEnumerator>();
		internal bool done;
		internal Wait wait;
		internal int readyFrame;
		internal double resumeAt;
		internal bool timer;
		internal Coroutine waitingFor;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			routines.Push(routine);
		}
	}
}
