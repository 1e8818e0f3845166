// Stand-in for Unity's engine (plain, not Unity rebuilt): coroutines and the yield instructions they wait on.
using System;
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float _seconds;
		public WaitForSeconds(float seconds) { _seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public class AsyncOperation : YieldInstruction { }

	/// <summary>A running coroutine: its routine, its owner and what it waits on.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal enum Wait { Frame, Seconds, Fixed, EndOfFrame, Routine }

		internal MonoBehaviour _owner;
		internal string _name;
		internal IEnumerator _routine;
		internal bool _done;
		internal Wait _wait;
		internal double _until;
		internal int _readyFrame;
		internal Coroutine _waiter;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			_owner = owner;
			_routine = routine;
			_name = name;
		}

		/// <summary>Runs the routine to its next yield and records what that yield waits for.</summary>
		internal void step()
		{
			while (!_done)
			{
				object current;
				try
				{
					if (!_routine.MoveNext()) { finish(); return; }
					current = _routine.Current;
				}
				catch (Exception e)
				{
					EngineHost.logException(e);
					finish();
					return;
				}
				if (_done) return;
				Coroutine inner = current as Coroutine;
				if (inner != null)
				{
					if (inner._done) continue;
					_wait = Wait.Routine;
					inner._waiter = this;
					return;
				}
				_readyFrame = EngineHost._frame + 1;
				if (current is WaitForSeconds)
				{
					_wait = Wait.Seconds;
					_until = Time._time + ((WaitForSeconds)current)._seconds;
				}
				else if (current is WaitForFixedUpdate) { _wait = Wait.Fixed; _readyFrame = EngineHost._frame; }
				else if (current is WaitForEndOfFrame) { _wait = Wait.EndOfFrame; _readyFrame = EngineHost._frame; }
				else _wait = Wait.Frame;
				return;
			}
		}

		private void finish()
		{
			_done = true;
			Coroutine waiter = _waiter;
			if (waiter != null && !waiter._done && !waiter._owner._destroyed) waiter.step();
		}

		/// <summary>True when a resume pass of this kind should step it now.</summary>
		internal bool due(Wait kind)
		{
			if (_done || _wait != kind || _readyFrame > EngineHost._frame) return false;
			if (kind == Wait.Seconds) return Time._time >= _until;
			return true;
		}
	}
}
