// Stand-in for Unity's player loop and scene loading: the host (example/, tests) builds scenes and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal class Invocation { public MonoBehaviour owner; public string method; public float at; }

		internal static readonly List<GameObject> _objects = new List<GameObject>();
		internal static readonly List<Coroutine> _coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> _invokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, float>> _destroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
		static readonly Stack<List<GameObject>> _holds = new Stack<List<GameObject>>();
		static readonly Dictionary<(Type, string, bool), MethodInfo> _methods = new Dictionary<(Type, string, bool), MethodInfo>();
		static string _pendingLoad;
		static AsyncOperation _pendingOp;
		static int _loadFrame;
		static bool _inFrame;

		public static string ActiveScene { get; private set; }
		public static IEnumerable<GameObject> Objects { get { return _objects.ToArray(); } }

		public static void Reset()
		{
			foreach (var go in _objects) { go._destroyed = true; foreach (var c in go._components) c._destroyed = true; }
			_objects.Clear(); _coroutines.Clear(); _invokes.Clear(); _destroys.Clear(); _scenes.Clear(); _holds.Clear();
			_pendingLoad = null; _pendingOp = null; _inFrame = false; ActiveScene = null;
			Time.Reset(); Input.Clear(); PlayerPrefs.Clear();
		}

		public static void RegisterScene(string name, Action build) { _scenes[name] = build; }

		// Destroys every object not kept by DontDestroyOnLoad, then builds the scene registered under name.
		public static void LoadScene(string name)
		{
			if (!_scenes.TryGetValue(name, out Action build)) { Debug.LogError("Scene '" + name + "' is not registered"); return; }
			foreach (var go in _objects.ToArray()) if (go.transform._parent == null && !go._keep) DestroyNow(go);
			ActiveScene = name;
			Build(() => { build(); return 0; });
		}
		// At the end of this frame (of the next one, asked between frames); an async load a frame later.
		internal static void RequestLoad(string name, AsyncOperation op = null)
		{
			_pendingLoad = name; _pendingOp = op;
			_loadFrame = Time.frameCount + (_inFrame ? 0 : 1) + (op == null ? 0 : 1);
		}

		// Runs builder with Awake/OnEnable of the objects it creates held back, then sends them object by object.
		public static T Build<T>(Func<T> builder)
		{
			_holds.Push(new List<GameObject>());
			T result;
			List<GameObject> made;
			try { result = builder(); }
			finally { made = _holds.Pop(); }
			foreach (var go in made) go._held = false;
			foreach (var go in made)
				if (!go._destroyed && go.activeInHierarchy)
					foreach (var c in go._components.ToArray()) Wake(c);
			return result;
		}

		internal static void Created(GameObject go)
		{
			_objects.Add(go);
			if (_holds.Count > 0) { go._held = true; _holds.Peek().Add(go); }
		}

		public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }

		public static void Frame()
		{
			Time.Advance();
			_inFrame = true;
			var objects = _objects.ToArray();
			if (Time.timeScale > 0) Pass(objects, "FixedUpdate");
			Pass(objects, "Update");
			foreach (var c in _coroutines.ToArray()) if (c.Ready) c.Step();
			_coroutines.RemoveAll(c => c._done);
			foreach (var i in _invokes.ToArray())
				if (i.at <= Time.time && _invokes.Remove(i) && !i.owner._destroyed) Send(i.owner, i.method, null);
			foreach (var d in _destroys.ToArray())
				if (d.Value <= Time.time && _destroys.Remove(d))
				{
					if (d.Key is GameObject go) DestroyNow(go);
					else if (d.Key is Component c && !c._destroyed) { Sleep(c, true); Gone(c); c._go._components.Remove(c); }
					else if (!(d.Key is Component)) d.Key._destroyed = true;
				}
			if (_pendingLoad != null && Time.frameCount >= _loadFrame)
			{
				string n = _pendingLoad; _pendingLoad = null;
				if (_pendingOp != null) { _pendingOp.isDone = true; _pendingOp.progress = 1f; _pendingOp = null; }
				LoadScene(n);
			}
			_inFrame = false;
			Input.EndFrame();
		}

		// Sends the message to each live component, with Start first for any not yet started.
		static void Pass(GameObject[] objects, string message)
		{
			foreach (var go in objects)
				foreach (var c in go._components.ToArray())
				{
					if (!c._live || c._destroyed) continue;
					if (!c._started) { c._started = true; Send(c, "Start", null); }
					if (c._live && !c._destroyed) Send(c, message, null);
				}
		}

		// The message to every component of every active object (e.g. OnApplicationPause).
		public static void Broadcast(string message, object arg)
		{
			foreach (var go in _objects.ToArray())
				if (!go._destroyed && !go._held && go.activeInHierarchy)
					foreach (var c in go._components.ToArray()) if (c._awoken) Send(c, message, arg);
		}

		internal static void QueueDestroy(Object o, float at) { _destroys.Add(new KeyValuePair<Object, float>(o, at)); }

		// Awake if not yet, then OnEnable if enabled (the object has just become active, or the component enabled).
		internal static void Wake(Component c)
		{
			if (c._destroyed) return;
			if (!c._awoken) { c._awoken = true; Send(c, "Awake", null); }
			if (c.IsEnabled && !c._live && !c._destroyed && c._go.activeInHierarchy) { c._live = true; Send(c, "OnEnable", null); }
		}

		// OnDisable if enabled; the component's coroutines stop when its object goes inactive.
		internal static void Sleep(Component c, bool objectGoes)
		{
			if (c._live) { c._live = false; Send(c, "OnDisable", null); }
			if (objectGoes) foreach (var co in _coroutines) if (co._owner == c) co._done = true;
		}

		// go has just become active (on) or inactive in the hierarchy: its components, then its active children
		// (going off, every child: one switched off meanwhile by an OnDisable still gets its own OnDisable, as in Unity).
		internal static void Cascade(GameObject go, bool on)
		{
			if (!go._held) foreach (var c in go._components.ToArray()) if (on) Wake(c); else Sleep(c, true);
			foreach (var t in go.transform._children.ToArray()) if ((t._go.activeSelf || !on) && !t._go._destroyed) Cascade(t._go, on);
		}

		static void DestroyNow(GameObject go)
		{
			if (go._destroyed) return;
			if (go.activeInHierarchy && !go._held) Cascade(go, false);
			Kill(go);
			go.transform._parent?._children.Remove(go.transform);
		}

		static void Kill(GameObject go)
		{
			foreach (var c in go._components.ToArray()) Gone(c);
			foreach (var t in go.transform._children.ToArray()) Kill(t._go);
			go._destroyed = true;
			_objects.Remove(go);
		}

		static void Gone(Component c)
		{
			foreach (var co in _coroutines) if (co._owner == c) co._done = true;
			_invokes.RemoveAll(i => i.owner == c);
			if (c._awoken) Send(c, "OnDestroy", null);
			c._destroyed = true;
		}

		// Calls the most derived method of that name, private or public, on a MonoBehaviour; one returning
		// IEnumerator runs as a coroutine. An exception is logged and the frame goes on, as in Unity.
		internal static void Send(Component c, string message, object arg)
		{
			if (!(c is MonoBehaviour mb)) return;
			var key = (c.GetType(), message, arg != null);
			if (!_methods.TryGetValue(key, out MethodInfo m)) _methods[key] = m = Method(key.Item1, message, arg != null);
			if (m == null) return;
			object r;
			try { r = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return; }
			if (r is IEnumerator routine) mb.StartCoroutine(routine);
		}

		// The most derived methods of that name with at most one parameter; the one taking an argument if one is given.
		static MethodInfo Method(Type type, string name, bool withArg)
		{
			for (; type != null && type != typeof(MonoBehaviour); type = type.BaseType)
			{
				var found = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1).ToArray();
				if (found.Length > 0) return found.FirstOrDefault(x => x.GetParameters().Length == (withArg ? 1 : 0)) ?? found[0];
			}
			return null;
		}
	}
}
