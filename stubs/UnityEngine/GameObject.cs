// Stand-in for Unity's GameObject: components, activation with OnEnable/OnDisable, Find, SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// A tag nobody has defined gives an empty array from FindGameObjectsWithTag in this stub,
	/// while Unity throws; Find also matches only the name, where Unity treats a slash in it as a
	/// path.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component>();
		internal bool _held, _keep; // messages held back by Host.Build; kept by DontDestroyOnLoad
		bool _active = true;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = Attach(new Transform());
			Host.Created(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return _active; } }
		public bool activeInHierarchy { get { return _active && (transform._parent == null || transform._parent._go.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (value == _active) return;
			bool was = activeInHierarchy;
			_active = value;
			if (was != activeInHierarchy && !_destroyed) Host.Cascade(this, !was);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			if (c is Transform t) { transform.MoveTo(t); transform = t; }
			Attach(c);
			if (!_held && activeInHierarchy) Host.Wake(c);
			return c;
		}

		T Attach<T>(T c) where T : Component
		{
			c._go = this;
			_components.Add(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (var c in _components) if (c is T t && !c._destroyed) return t;
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (var c in _components) if (c is T t && !c._destroyed) list.Add(t);
			return list.ToArray();
		}

		public static GameObject Find(string name)
		{
			foreach (var go in Host._objects) if (go.name == name && !go._destroyed && go.activeInHierarchy) return go;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Host._objects.FindAll(go => go.tag == tag && !go._destroyed && go.activeInHierarchy).ToArray();
		}

		// Calls the named method on every MonoBehaviour of this object, if the object is active.
		public void SendMessage(string methodName, object value = null)
		{
			if (!activeInHierarchy || _destroyed) return;
			foreach (var c in _components.ToArray()) Host.Send(c, methodName, value);
		}
	}
}
