// Stand-in for the Unity engine: MonoBehaviour (coroutines, Invoke), Coroutine and the yield values. Not the engine; a small replacement so the game's scripts run.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine(IEnumerator routine) { return Coroutine.Start(this, routine, null); }
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
		public Coroutine StartCoroutine(string methodName) {
			return Coroutine.Start(this, (IEnumerator)Host.Send(this, methodName), methodName);
		}
		public void StopCoroutine(string methodName) { Coroutine.Stop(this, c => c.methodName == methodName); }
		public void StopCoroutine(IEnumerator routine) { Coroutine.Stop(this, c => c.routine == routine); }
		public void StopCoroutine(Coroutine routine) { Coroutine.Stop(this, c => c == routine); }
		public void StopAllCoroutines() { Coroutine.Stop(this, c => true); }

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Host.invokes.Add(new Host.Invocation { owner = this, method = methodName, at = Time.now + time, repeat = repeatRate });
		}
		public void CancelInvoke() { Host.invokes.RemoveAll(i => ReferenceEquals(i.owner, this)); }
		public void CancelInvoke(string methodName) { Host.invokes.RemoveAll(i => ReferenceEquals(i.owner, this) && i.method == methodName); }
		public bool IsInvoking(string methodName) { return Host.invokes.Exists(i => ReferenceEquals(i.owner, this) && i.method == methodName); }
		public bool IsInvoking() { return Host.invokes.Exists(i => ReferenceEquals(i.owner, this)); }

		public static void print(object message) { Debug.Log(message); }
	}

	// A running coroutine: a stack of enumerators (a yielded IEnumerator runs inside its caller)
	// and what the top one waits for.
	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal double wakeAt;
		internal int frame;
		internal bool done;

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName) {
			if (routine == null) return null;
			if (!owner.go.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			c.stack.Push(routine);
			Host.coroutines.Add(c);
			c.Advance();
			return c;
		}

		internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> match) {
			foreach (Coroutine c in Host.coroutines) if (ReferenceEquals(c.owner, owner) && match(c)) c.done = true;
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
