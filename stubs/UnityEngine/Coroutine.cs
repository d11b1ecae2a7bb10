// Stand-in for the Unity engine: coroutines and the things they wait on (frames, seconds, end of frame, other routines).
using System;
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

	// A wait that the coroutine keeps up while keepWaiting is true; it is itself a routine that yields null until then.
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }

		object IEnumerator.Current
		{
			get { return null; }
		}

		bool IEnumerator.MoveNext()
		{
			return keepWaiting;
		}

		void IEnumerator.Reset()
		{
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool finished;

		// What the routine waits on now.
		internal int yieldFrame;
		internal double resumeAt = -1;
		internal bool endOfFrame;
		internal Coroutine awaited;
		internal AsyncOperation operation;

		internal bool Runs(IEnumerator routine)
		{
			foreach (IEnumerator e in stack)
			{
				if (e == routine)
				{
					return true;
				}
			}
			return false;
		}

		internal bool Ready()
		{
			if (endOfFrame || Time.frames <= yieldFrame)
			{
				return false;
			}
			if (awaited != null)
			{
				return awaited.finished;
			}
			if (operation != null)
			{
				return operation.isDone;
			}
			if (resumeAt >= 0)
			{
				return Time.scaledTime + 1e-6 >= resumeAt;
			}
			return true;
		}

		// Runs the routine until it waits again or ends.
		internal void Advance()
		{
			awaited = null;
			operation = null;
			resumeAt = -1;
			endOfFrame = false;
			while (!finished)
			{
				IEnumerator top = stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Engine.Report(e);
					Finish();
					return;
				}
				if (finished)
				{
					return;
				}
				if (!moved)
				{
					stack.Pop();
					if (stack.Count == 0)
					{
						Finish();
					}
					continue;
				}
				object current = top.Current;
				yieldFrame = Time.frames;
				if (current is IEnumerator)
				{
					stack.Push((IEnumerator)current);
					continue;
				}
				if (current is Coroutine)
				{
					Coroutine other = (Coroutine)current;
					if (other.finished)
					{
						continue;
					}
					awaited = other;
					yieldFrame = -1;
					return;
				}
				if (current is AsyncOperation)
				{
					AsyncOperation op = (AsyncOperation)current;
					if (op.isDone)
					{
						continue;
					}
					operation = op;
					return;
				}
				if (current is WaitForSeconds)
				{
					resumeAt = Time.scaledTime + ((WaitForSeconds)current).seconds;
					return;
				}
				if (current is WaitForEndOfFrame)
				{
					endOfFrame = true;
					Coroutines.endOfFrameWaiters.Add(this);
					return;
				}
				return;
			}
		}

		internal void Finish()
		{
			finished = true;
			stack.Clear();
			Coroutines.running.Remove(this);
			foreach (Coroutine waiting in new List<Coroutine>(Coroutines.running))
			{
				if (waiting.awaited == this && !waiting.finished)
				{
					Coroutines.Resume(waiting);
				}
			}
		}
	}

	internal static class Coroutines
	{
		internal static readonly List<Coroutine> running = new List<Coroutine>();
		internal static List<Coroutine> endOfFrameWaiters = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (!owner.go.activeInHierarchy || !owner.go.inScene)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine();
			c.owner = owner;
			c.methodName = methodName;
			if (routine == null)
			{
				c.finished = true;
				return c;
			}
			c.stack.Push(routine);
			running.Add(c);
			c.Advance();
			return c;
		}

		internal static void Resume(Coroutine c)
		{
			if (c.owner.isDestroyed || !c.owner.go.activeInHierarchy)
			{
				c.Finish();
				return;
			}
			c.Advance();
		}

		internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> which)
		{
			foreach (Coroutine c in running.ToArray())
			{
				if (c.owner == owner && !c.finished && which(c))
				{
					c.Finish();
				}
			}
		}

		internal static void StopAll(MonoBehaviour owner)
		{
			Stop(owner, c => true);
		}

		// The frame's pass over the routines that wait on time, frames, operations or custom conditions.
		internal static void RunFramePass()
		{
			foreach (Coroutine c in running.ToArray())
			{
				if (!c.finished && c.Ready())
				{
					Resume(c);
				}
			}
		}

		internal static void RunEndOfFrame()
		{
			List<Coroutine> waiting = endOfFrameWaiters;
			endOfFrameWaiters = new List<Coroutine>();
			foreach (Coroutine c in waiting)
			{
				if (!c.finished && c.endOfFrame)
				{
					c.endOfFrame = false;
					Resume(c);
				}
			}
		}

		internal static void Clear()
		{
			running.Clear();
			endOfFrameWaiters = new List<Coroutine>();
		}
	}

	internal static class Invocations
	{
		sealed class Call
		{
			internal MonoBehaviour owner;
			internal string methodName;
			internal double due;
		}

		static readonly List<Call> calls = new List<Call>();

		internal static void Add(MonoBehaviour owner, string methodName, float time)
		{
			Call call = new Call();
			call.owner = owner;
			call.methodName = methodName;
			call.due = Time.scaledTime + time;
			calls.Add(call);
		}

		internal static void Cancel(MonoBehaviour owner, string methodName)
		{
			calls.RemoveAll(c => c.owner == owner && (methodName == null || c.methodName == methodName));
		}

		internal static void RunDue()
		{
			foreach (Call call in calls.ToArray())
			{
				if (!calls.Contains(call) || Time.scaledTime + 1e-6 < call.due)
				{
					continue;
				}
				calls.Remove(call);
				if (call.owner.isDestroyed)
				{
					continue;
				}
				Messages.Send(call.owner, call.methodName);
			}
		}

		internal static void Clear()
		{
			calls.Clear();
		}
	}
}
