// Stand-in for the Unity engine: Transform. A child's position is its parent's position plus its
// localPosition scaled by the parent's scale; rotation does not move children.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		Vector3 local;
		Vector3 scale = new Vector3(1, 1, 1);
		Vector3 euler;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return local; } set { local = value; } }

		public Vector3 localScale { get { return scale; } set { scale = value; } }

		internal Vector3 lossyScale { get { return parentTransform == null ? scale : Vector3.Scale(parentTransform.lossyScale, scale); } }

		public Vector3 position
		{
			// Ignores the parent's rotation; in Unity a rotated parent also turns its children's
			// offsets.
			get { return parentTransform == null ? local : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, local); }
			set
			{
				if (parentTransform == null) { local = value; return; }
				Vector3 s = parentTransform.lossyScale;
				Vector3 d = value - parentTransform.position;
				local = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
			}
		}

		public Vector3 eulerAngles
		{
			// Gives the stored angles wrapped to 0–360; Unity derives them from the rotation,
			// which may give another equal triple.
			get { return new Vector3(Wrap(euler.x), Wrap(euler.y), Wrap(euler.z)); }
			set { euler = value; }
		}

		public Quaternion rotation { get { return Quaternion.Euler(euler); } set { euler = value.eulerAngles; } }

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = world;
			}
		}

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.x == 0 && d.y == 0 && d.z == 0) return;
			float yaw = Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg;
			float pitch = -Mathf.Atan2(d.y, Mathf.Sqrt(d.x * d.x + d.z * d.z)) * Mathf.Rad2Deg;
			euler = new Vector3(pitch, yaw, 0);
		}

		static float Wrap(float angle)
		{
			angle %= 360;
			return angle < 0 ? angle + 360 : angle;
		}
	}
}
