// Stand-in for UnityEngine (engine): Transform, the hierarchy (parent, children, Find) and local/world position, rotation and scale.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform par;
		internal readonly List<Transform> kids = new List<Transform>();
		internal Vector3 lp, ls = Vector3.one;
		internal Quaternion lr = Quaternion.identity;

		public int childCount { get { return kids.Count; } }

		// Like Unity 4, re-parenting keeps the world position, rotation and scale.
		public Transform parent
		{
			get { return par; }
			set
			{
				if (ReferenceEquals(value, par) || (!ReferenceEquals(value, null) && value.destroyed)) return;
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				Engine.ChangeHierarchy(go, () =>
				{
					if (par != null) par.kids.Remove(this);
					par = value;
					if (par != null) par.kids.Add(this);
					position = p;
					rotation = r;
					Vector3 ps = par == null ? Vector3.one : par.lossyScale;
					ls = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
				});
			}
		}

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return par == null ? lp : par.TransformPoint(lp); }
			set { lp = par == null ? value : par.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return par == null ? lr : par.rotation * lr; }
			set { lr = par == null ? value : Quaternion.Inverse(par.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		/// <summary>
		/// lossyScale, TransformPoint and InverseTransformPoint are internal in this stub, while
		/// all three are public in Unity.
		/// </summary>
		internal Vector3 lossyScale { get { return par == null ? ls : Vector3.Scale(par.lossyScale, ls); } }

		internal Vector3 TransformPoint(Vector3 p)
		{
			Vector3 q = lp + lr * Vector3.Scale(ls, p);
			return par == null ? q : par.TransformPoint(q);
		}

		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 q = Quaternion.Inverse(lr) * ((par == null ? p : par.InverseTransformPoint(p)) - lp);
			return new Vector3(Div(q.x, ls.x), Div(q.y, ls.y), Div(q.z, ls.z));
		}

		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		// Direct children by name, inactive ones too.
		public Transform Find(string name)
		{
			// A path such as a/b is not split here, unlike Unity, whose Find walks slash-separated
			// paths down the hierarchy.
			foreach (Transform k in kids)
				if (!k.destroyed && k.go.name == name) return k;
			return null;
		}

		public Transform FindChild(string name) { return Find(name); }

		public IEnumerator GetEnumerator() { return kids.ToArray().GetEnumerator(); }

		public void LookAt(Transform target) { LookAt(target.position); }

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle) { lr = lr * Quaternion.Euler(xAngle, yAngle, zAngle); }

		public void Translate(Vector3 translation) { position = position + rotation * translation; }
	}
}
