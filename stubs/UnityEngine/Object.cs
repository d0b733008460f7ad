// Stand-in for Unity's Object, Component, Behaviour and inspector attributes: names, destroyed-is-null, Destroy.
using System;

namespace UnityEngine
{
	public class Object
	{
		string _name = "";
		internal bool _destroyed;
		public virtual string name { get { return _name; } set { _name = value; } }

		static bool Dead(Object o) { return o is null || o._destroyed; }
		public static bool operator ==(Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }
		public override bool Equals(object o) { return o is Object ob ? this == ob : o is null && _destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		// Destroy: OnDisable and OnDestroy run, and the object is gone, at the end of the frame (after t seconds).
		public static void Destroy(Object obj, float t = 0f) { if (!Dead(obj)) Host.QueueDestroy(obj, Time.time + t); }
		/// <summary>
		/// A child object is marked without warning here but is still destroyed with its root,
		/// while Unity logs a warning that DontDestroyOnLoad only works for root objects.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go._keep = true;
		}
	}

	public class Component : Object
	{
		internal GameObject _go;
		internal bool _awoken, _live, _started; // Awake sent; OnEnable sent (and no OnDisable since); Start sent
		public GameObject gameObject { get { return _go; } }
		public Transform transform { get { return _go.transform; } }
		public string tag { get { return _go.tag; } set { _go.tag = value; } }
		public override string name { get { return _go.name; } set { _go.name = value; } }
		internal virtual bool IsEnabled { get { return true; } }
		public T GetComponent<T>() { return _go.GetComponent<T>(); }
		public T[] GetComponents<T>() { return _go.GetComponents<T>(); }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		internal override bool IsEnabled { get { return _enabled; } }
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (value == _enabled) return;
				_enabled = value;
				if (!_awoken || _destroyed || !_go.activeInHierarchy || _go._held) return;
				if (value) Host.Wake(this); else Host.Sleep(this, false);
			}
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	/// <summary>
	/// The tooltip text is discarded, while Unity keeps it in the attribute's tooltip field.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
}
