// Stand-in of Unity's Coroutine (UnityEngine): a running coroutine: a stack of iterators advanced by the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Coroutine
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal readonly string methodName;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		object waitFor;
		int yieldFrame;
		float resumeAt;
		internal bool done;

		Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			this.owner = owner;
			this.routine = routine;
			this.methodName = methodName;
			stack.Push(routine);
		}

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (owner.gameObject == null || !owner.gameObject.activeInHierarchy || owner.destroyed)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine(owner, routine, methodName);
			owner.coroutines.Add(c);
			c.Advance();
			return c;
		}

		internal void Stop()
		{
			done = true;
			owner.coroutines.Remove(this);
		}

		internal bool Ready(World.Phase phase)
		{
			if (done) return false;
			bool later = Time.frameCount > yieldFrame;
			switch (waitFor)
			{
				case WaitForEndOfFrame _: return phase == World.Phase.EndOfFrame;
				case WaitForSeconds _: return phase == World.Phase.Update && later && Time.time >= resumeAt;
				case Coroutine c: return phase == World.Phase.Update && c.done;
				case WWW w: // the frame waits for the answer, so a request takes one frame
					if (phase != World.Phase.Update || !later) return false;
					// Wait blocks the frame here, whereas Unity keeps the coroutine waiting over
					// as many frames as the download takes, without holding up the game.
					w.Wait();
					return true;
				default: return phase == World.Phase.Update && later;
			}
		}

		/// <summary>Runs the coroutine to its next yield; a yielded IEnumerator runs nested, to its end first.</summary>
		internal void Advance()
		{
			while (!done)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e)
				{
					World.LogException(e, owner, "coroutine " + Name(top));
					Stop();
					return;
				}
				if (done) return;
				if (!more)
				{
					stack.Pop();
					if (stack.Count == 0) { Stop(); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { stack.Push(nested); continue; }
				waitFor = y;
				yieldFrame = Time.frameCount;
				if (y is WaitForSeconds w) resumeAt = Time.time + w.seconds;
				return;
			}
		}

		static string Name(IEnumerator e)
		{
			string n = e.GetType().Name;
			int a = n.IndexOf('<'), b = n.IndexOf('>');
			return a >= 0 && b > a ? n.Substring(a + 1, b - a - 1) : n;
		}
	}
}
