// Stand-in for the Unity engine: MonoBehaviour (coroutines, Invoke), Coroutine and the yield values. Not the engine; a small replacement so the game's scripts run.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine(IEnumerator routine) { return Coroutine.Start(this, routine); }
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
		public Coroutine StartCoroutine(string methodName) {
			return Coroutine.Start(this, (IEnumerator)Host.Send(this, methodName));
		}

		public void Invoke(string methodName, float time) {
			Host.invokes.Add(new Host.Invocation { owner = this, method = methodName, at = Time.now + time });
		}

		public static void print(object message) { Debug.Log(message); }
	}

	// A running coroutine: a stack of enumerators (a yielded IEnumerator runs inside its caller)
	// and what the top one waits for.
	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal double wakeAt;
		internal int frame;
		internal bool done;

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine) {
			if (routine == null) return null;
			if (!owner.go.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner };
			c.stack.Push(routine);
			Host.coroutines.Add(c);
			c.Advance();
			return c;
		}

		internal bool Ready {
			get {
				if (wait is WaitForSeconds) return Time.now + 1e-5 >= wakeAt;
				if (wait is Coroutine) return ((Coroutine)wait).done;
				return true;
			}
		}

		// Runs the coroutine to its next yield.
		internal void Advance() {
			frame = Host.frameCount;
			while (!done) {
				IEnumerator top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Host.LogException(e, owner, "coroutine"); done = true; return; }
				if (!more) {
					stack.Pop();
					if (stack.Count == 0) done = true;
					continue;
				}
				wait = top.Current;
				if (wait is IEnumerator) { stack.Push((IEnumerator)wait); continue; }
				if (wait is WaitForSeconds) wakeAt = Time.now + ((WaitForSeconds)wait).seconds;
				return;
			}
		}
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
