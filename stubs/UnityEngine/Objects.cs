// Stand-in for the Unity engine (not Unity's code): Object, GameObject, Component, Behaviour, MonoBehaviour and the life cycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>Deferred: the object goes at the end of the current (or next) RunFrame.</summary>
		public static void Destroy(Object obj) { if (!(obj is null)) EngineStandIn.QueueDestroy(obj); }

		/// <summary>Components of type T on objects active in hierarchy, in creation order.</summary>
		public static T[] FindObjectsOfType<T>()
		{
			List<T> found = new List<T>();
			foreach (GameObject go in EngineStandIn.objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T t) found.Add(t);
			return found.ToArray();
		}

		static bool Gone(Object o) { return o is null || o.destroyed; }
		public static implicit operator bool(Object o) { return !Gone(o); }
		public static bool operator ==(Object a, Object b) { return Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		/// <summary>
		/// Compares references only, so a destroyed object's Equals(null) is false here, while
		/// Unity's Equals applies the same rule as ==, where a destroyed object equals null.
		/// </summary>
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
	}

	public sealed class GameObject : Object
	{
		[ThreadStatic] internal static GameObject constructing;
		internal readonly List<Component> components = new List<Component>();
		bool selfActive = true;

		public GameObject(string name)
		{
			this.name = name;
			EngineStandIn.objects.Add(this);
			transform = (Transform)Attach(typeof(Transform));
		}

		public Transform transform { get; }
		public bool activeSelf { get { return selfActive; } }
		public bool activeInHierarchy
		{
			get { return selfActive && (transform.parentT is null || transform.parentT.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (value == selfActive) return;
			bool was = activeInHierarchy;
			selfActive = value;
			Lifecycle.HierarchyChanged(this, was);
		}

		Component Attach(Type type)
		{
			GameObject previous = constructing;
			constructing = this;
			Component c;
			try { c = (Component)Activator.CreateInstance(type, true); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
			finally { constructing = previous; }
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type == typeof(Transform))
				throw new ArgumentException("cannot add a component of type " + type);
			Component c = Attach(type);
			if (activeInHierarchy) Lifecycle.Enable(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components) if (c is T t) return t;
			return default(T);
		}
		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in components) if (c is T t) found.Add(t);
			return found.ToArray();
		}
		/// <summary>Self first, then active children depth-first.</summary>
		public T GetComponentInChildren<T>()
		{
			T found = GetComponent<T>();
			if (found != null) return found;
			foreach (Transform child in transform.children)
			{
				if (!child.gameObject.selfActive) continue;
				found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return default(T);
		}
		/// <summary>Self first, then each parent up to the root.</summary>
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; !(t is null); t = t.parentT)
			{
				T found = t.gameObject.GetComponent<T>();
				if (found != null) return found;
			}
			return default(T);
		}
	}

	public class Component : Object
	{
		internal readonly GameObject owner = GameObject.constructing;
		internal bool awoken, enabledCalled, started;

		/// <summary>
		/// Still returns the owner after Destroy, whereas Unity throws MissingReferenceException
		/// when a destroyed component's gameObject is read.
		/// </summary>
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner?.transform; } }
		public override string name
		{
			get { return owner is null ? base.name : owner.name; }
			set { if (owner is null) base.name = value; else owner.name = value; }
		}
		internal virtual bool isOn { get { return true; } }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
		public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }
	}

	public class Behaviour : Component
	{
		bool on = true;

		internal override bool isOn { get { return on; } }
		public bool enabled
		{
			get { return on; }
			set
			{
				if (on == value) return;
				on = value;
				if (destroyed || owner is null || !owner.activeInHierarchy) return;
				if (value) Lifecycle.Enable(this);
				else Lifecycle.Disable(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Coroutine> routines = new List<Coroutine>();

		/// <summary>Runs the routine up to its first yield now; returns null (like Unity) on an inactive object.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) throw new ArgumentNullException(nameof(routine));
			if (destroyed || !gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine(this, routine);
			routines.Add(co);
			EngineStandIn.coroutines.Add(co);
			co.Step();
			return co;
		}
		public void StopAllCoroutines() { foreach (Coroutine co in routines.ToArray()) co.Stop(); }
	}

	/// <summary>Finds Awake/OnEnable/Start/Update/LateUpdate/OnDisable/OnDestroy by name and calls them.</summary>
	internal static class Lifecycle
	{
		static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

		static MethodInfo Find(Type type, string method)
		{
			if (cache.TryGetValue((type, method), out MethodInfo found)) return found;
			const BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			for (Type t = type; t != null && t.Assembly != typeof(Object).Assembly && found == null; t = t.BaseType)
				found = t.GetMethod(method, flags, null, Type.EmptyTypes, null);
			cache[(type, method)] = found;
			return found;
		}

		internal static void Call(Component c, string method)
		{
			MethodInfo m = Find(c.GetType(), method);
			if (m == null) return;
			// The return value is dropped, so an IEnumerator Start only builds its enumerator and
			// never runs, unlike Unity, which runs such a Start as a coroutine.
			m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		/// <summary>Awake once, then OnEnable if the component is on and not yet enabled.</summary>
		internal static void Enable(Component c)
		{
			if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
			if (c.isOn && !c.enabledCalled && !c.destroyed && c.gameObject.activeInHierarchy)
			{
				c.enabledCalled = true;
				Call(c, "OnEnable");
			}
		}

		internal static void Disable(Component c)
		{
			if (!c.enabledCalled) return;
			c.enabledCalled = false;
			Call(c, "OnDisable");
		}

		internal static void HierarchyChanged(GameObject go, bool wasActive)
		{
			bool now = go.activeInHierarchy;
			if (now == wasActive) return;
			if (now) Activate(go);
			else Deactivate(go);
		}

		/// <summary>Parent first, then children depth-first; components in the order added.</summary>
		static void Activate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (!c.destroyed && go.activeInHierarchy) Enable(c);
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeInHierarchy) Activate(child.gameObject);
		}

		/// <summary>OnDisable and coroutine stop for the subtree that was active in hierarchy.</summary>
		internal static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				Disable(c);
				if (c is MonoBehaviour mb) mb.StopAllCoroutines();
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) Deactivate(child.gameObject);
		}

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject go)
			{
				if (go.activeInHierarchy) Deactivate(go);
				DestroyTree(go);
				go.transform.parentT?.children.Remove(go.transform);
			}
			else if (o is Component c)
			{
				if (c is Transform) { Debug.LogError("Destroying a Transform is not allowed"); return; }
				Disable(c);
				if (c is MonoBehaviour mb) mb.StopAllCoroutines();
				if (c.awoken) Call(c, "OnDestroy");
				c.destroyed = true;
				c.gameObject?.components.Remove(c);
			}
			else o.destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour mb) mb.StopAllCoroutines();
				if (c.awoken && !c.destroyed) Call(c, "OnDestroy");
				c.destroyed = true;
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (!child.gameObject.destroyed) DestroyTree(child.gameObject);
			go.destroyed = true;
			EngineStandIn.objects.Remove(go);
		}
	}
}
