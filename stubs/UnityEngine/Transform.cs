// Stand-in for Unity's Transform and RectTransform: a parent/child tree with local position and rotation.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform _parent;
		internal readonly List<Transform> _children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition; }
			set { localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position); }
		}
		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		// Setting the parent keeps the world position and rotation.
		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 pos = position; Quaternion rot = rotation;
				_parent?._children.Remove(this);
				_parent = value;
				value?._children.Add(this);
				position = pos; rotation = rot;
			}
		}
		public void SetSiblingIndex(int index)
		{
			if (_parent == null) return;
			_parent._children.Remove(this);
			_parent._children.Insert(Mathf.Clamp(index, 0, _parent._children.Count), this);
		}

		// Moves along the object's own axes.
		public void Translate(float x, float y, float z) { position += rotation * new Vector3(x, y, z); }
		// Turns about the object's own axes, in degrees.
		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }

		// Hands this transform's place in the tree to t (AddComponent<RectTransform> replacing the Transform).
		internal void MoveTo(Transform t)
		{
			t.localPosition = localPosition; t.localRotation = localRotation;
			t._parent = _parent;
			if (_parent != null) _parent._children[_parent._children.IndexOf(this)] = t;
			foreach (var c in _children) { c._parent = t; t._children.Add(c); }
			_children.Clear(); _parent = null;
			_go._components.Remove(this);
			_destroyed = true;
		}
	}

	public class RectTransform : Transform { }
}
