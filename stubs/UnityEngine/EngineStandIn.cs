// Stand-in for the Unity engine (not Unity's code): the host API (frame loop, pointer, reset) and coroutines.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Host API, not Unity's: the program that plays Unity's part drives the engine through it.</summary>
	public static class EngineStandIn
	{
		/// <summary>Every live GameObject, in creation order.</summary>
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> pendingDestroys = new List<Object>();
		internal static double time;
		internal static int frameCount;
		static Vector3 pointerPosition;
		static bool pointerPressed;

		/// <summary>
		/// One frame: time, input edges, pending Starts, Updates, coroutines, LateUpdates, audio and
		/// animation clocks, then the deferred Destroys. Components added during the frame wait for the next.
		/// </summary>
		public static void RunFrame(float deltaTime)
		{
			frameCount++;
			Time.deltaTime = deltaTime;
			time += deltaTime;
			Input.NextFrame(pointerPosition, pointerPressed);
			List<Component> all = AllComponents();
			foreach (Component c in all)
				if (Runs(c) && !c.started) { c.started = true; Lifecycle.Call(c, "Start"); }
			foreach (Component c in all)
				if (Runs(c) && c.started) Lifecycle.Call(c, "Update");
			foreach (Coroutine co in coroutines.ToArray())
				if (!co.done && co.startFrame < frameCount) co.Step();
			coroutines.RemoveAll(co => co.done);
			foreach (Component c in all)
				if (Runs(c) && c.started) Lifecycle.Call(c, "LateUpdate");
			foreach (Component c in AllComponents())
			{
				if (!Runs(c)) continue;
				if (c is AudioSource source) source.Advance(deltaTime);
				else if (c is Animation animation) animation.Advance(deltaTime);
			}
			while (pendingDestroys.Count > 0)
			{
				Object[] batch = pendingDestroys.ToArray();
				pendingDestroys.Clear();
				foreach (Object o in batch) Lifecycle.DestroyNow(o);
			}
		}

		/// <summary>The simulated mouse/touch; Input reports it from the next RunFrame on.</summary>
		public static void SetPointer(Vector3 screenPosition, bool pressed)
		{
			pointerPosition = screenPosition;
			pointerPressed = pressed;
		}

		/// <summary>
		/// Forgets every object (calling none of their methods; old references then compare equal to null),
		/// pending destroys, coroutines, pointer, time, in-memory PlayerPrefs (the file is not read again),
		/// the Resources cache and the language override.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear();
			coroutines.Clear();
			pendingDestroys.Clear();
			time = 0;
			frameCount = 0;
			Time.deltaTime = 0;
			pointerPosition = Vector3.zero;
			pointerPressed = false;
			Input.Clear();
			PlayerPrefs.Forget();
			Resources.ClearCache();
			Application.ClearOverride();
		}

		internal static void QueueDestroy(Object o) { if (!o.destroyed && !pendingDestroys.Contains(o)) pendingDestroys.Add(o); }

		static bool Runs(Component c) { return !c.destroyed && c.enabledCalled; }

		static List<Component> AllComponents()
		{
			List<Component> all = new List<Component>();
			foreach (GameObject go in objects) all.AddRange(go.components);
			return all;
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>A coroutine that yields one waits while keepWaiting is true (checked once a frame).</summary>
	public abstract class CustomYieldInstruction
	{
		public abstract bool keepWaiting { get; }
	}

	/// <summary>
	/// Understands: null (next frame), WaitForSeconds (game time) and CustomYieldInstruction such as WWW.
	/// Anything else waits a frame.
	/// </summary>
	public sealed class Coroutine : YieldInstruction
	{
		readonly IEnumerator routine;
		readonly MonoBehaviour owner;
		internal readonly int startFrame;
		internal bool done;
		System.Func<bool> waiting;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
			startFrame = EngineStandIn.frameCount;
		}

		internal void Stop()
		{
			done = true;
			owner.routines.Remove(this);
		}

		internal void Step()
		{
			if (done || (waiting != null && waiting())) return;
			waiting = null;
			bool more;
			try { more = routine.MoveNext(); }
			catch { Stop(); throw; }
			if (done) return;
			if (!more) { Stop(); return; }
			object yielded = routine.Current;
			if (yielded is WaitForSeconds wait)
			{
				double until = EngineStandIn.time + wait.seconds - 1e-5;
				waiting = () => EngineStandIn.time < until;
			}
			else if (yielded is CustomYieldInstruction custom) waiting = () => custom.keepWaiting;
		}
	}
}
