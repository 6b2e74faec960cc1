// Stands in for UnityEngine.Transform: the hierarchy (parent, children, Find/FindChild with "a/b" paths)
// and local/world position, rotation and scale. Setting parent keeps the local values.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();
		Vector3 localPos, localScl = Vector3.one;
		Quaternion localRot = Quaternion.identity;

		internal Transform() { }

		public Vector3 localPosition { get => localPos; set => localPos = value; }
		public Vector3 localScale { get => localScl; set => localScl = value; }
		public Vector3 localEulerAngles { get => localRot.eulerAngles; set => localRot = Quaternion.Euler(value); }

		public Quaternion rotation
		{
			get => parentT == null ? localRot : parentT.rotation * localRot;
			set => localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
		}
		public Vector3 position
		{
			get => parentT == null ? localPos : parentT.TransformPoint(localPos);
			set => localPos = parentT == null ? value : parentT.InverseTransformPoint(value);
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			var v = localPos + localRot * Vector3.Scale(localScl, p);
			return parentT == null ? v : parentT.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (parentT != null) p = parentT.InverseTransformPoint(p);
			var v = Quaternion.Inverse(localRot) * (p - localPos);
			return new Vector3(Div(v.x, localScl.x), Div(v.y, localScl.y), Div(v.z, localScl.z));
		}
		static float Div(float a, float b) => b == 0 ? 0 : a / b;

		public void Rotate(Vector3 axis, float angle) => localRot = localRot * Quaternion.AngleAxis(angle, axis);
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			var q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		/// <summary>
		/// Setting parent here keeps the child's local position, rotation and scale, unlike Unity's
		/// parent setter, which keeps the world position and rotation.
		/// </summary>
		public Transform parent { get { Alive(); return parentT; } set => SetParent(value); }
		public Transform root { get { var t = this; while (t.parentT != null) t = t.parentT; return t; } }
		internal int Depth { get { int d = 0; for (var t = parentT; t != null; t = t.parentT) d++; return d; } }

		internal void SetParent(Transform p)
		{
			if (p == this || p?.parentT == this) return;
			Alive();
			parentT?.children.Remove(this);
			parentT = p;
			p?.children.Add(this);
			Loop.Refresh(go);
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
		public void DetachChildren() { foreach (var c in children.ToArray()) c.SetParent(null); }

		// On a placeholder object a missing child is made blank.
		public Transform Find(string name)
		{
			var t = this;
			foreach (var part in name.Split('/'))
			{
				var next = t.children.Find(c => c.go.name == part);
				if (next == null)
				{
					// When a child is missing on a placeholder object, this stub makes a blank
					// child of that name and walks on; Unity's Find never creates objects.
					if (!t.go.placeholder) return null;
					var g = new GameObject(part, t.go.inScene) { placeholder = true };
					g.tr.SetParent(t);
					next = g.tr;
				}
				t = next;
			}
			return t;
		}
		[Obsolete] public Transform FindChild(string name) => Find(name);
	}
}
