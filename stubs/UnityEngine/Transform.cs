// Stand-in for the Unity engine: the transform hierarchy (parents, children, local and world position, rotation, scale).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPos = Vector3.zero;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = Vector3.one;

		internal Transform()
		{
		}

		// Hierarchy -------------------------------------------------------------------------

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value, true); }
		}

		internal Transform root
		{
			get
			{
				Transform t = this;
				while (t.parentTransform != null)
				{
					t = t.parentTransform;
				}
				return t;
			}
		}

		public void SetParent(Transform newParent)
		{
			SetParent(newParent, true);
		}

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			if (newParent == parentTransform)
			{
				return;
			}
			Vector3 worldPos = position;
			Quaternion worldRot = rotation;
			Vector3 worldScale = lossyScale;
			bool before = go.activeInHierarchy;
			bool entering = newParent != null && newParent.go.inScene && !go.inScene;
			if (parentTransform != null)
			{
				parentTransform.children.Remove(this);
			}
			parentTransform = newParent;
			if (newParent != null)
			{
				newParent.children.Add(this);
			}
			if (worldPositionStays)
			{
				position = worldPos;
				rotation = worldRot;
				Vector3 parentScale = newParent == null ? Vector3.one : newParent.lossyScale;
				localScl = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
			}
			if (entering)
			{
				Engine.EnterScene(go);
			}
			else if (before != go.activeInHierarchy)
			{
				Engine.ActiveChanged(go, !before);
			}
		}

		static float Divide(float a, float b)
		{
			return b == 0f ? a : a / b;
		}

		public Transform Find(string n)
		{
			Transform current = this;
			foreach (string part in n.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in current.children)
				{
					if (child.go.name == part)
					{
						next = child;
						break;
					}
				}
				if (next == null)
				{
					// Unity's Find gives null for any missing child; here only objects that are
					// not placeholders do so.
					if (!current.go.placeholderPrefab)
					{
						return null;
					}
					// A blank object stands for scene or prefab data, whose named children are blank too.
					bool wasAsset = Engine.buildingAsset;
					Engine.buildingAsset = !current.go.inScene;
					GameObject blank = new GameObject(part);
					Engine.buildingAsset = wasAsset;
					blank.owningScene = current.go.owningScene;
					blank.placeholderPrefab = true;
					blank.transform.SetParent(current, false);
					next = blank.transform;
				}
				current = next;
			}
			return current;
		}

		public Transform FindChild(string n)
		{
			return Find(n);
		}

		// Local values ----------------------------------------------------------------------

		public Vector3 localPosition
		{
			get { return localPos; }
			set { localPos = value; }
		}

		public Quaternion localRotation
		{
			get { return localRot; }
			set { localRot = value; }
		}

		public Vector3 localScale
		{
			get { return localScl; }
			set { localScl = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return localRot.eulerAngles; }
			set { localRot = Quaternion.Euler(value); }
		}

		// World values ----------------------------------------------------------------------

		public Vector3 position
		{
			get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
			set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		internal Vector3 lossyScale
		{
			// Parent scales multiply per axis, ignoring parent rotation; Unity's lossyScale takes
			// a rotated parent into account, so the two differ under non-uniform scale.
			get { return parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl); }
		}

		internal Vector3 TransformPoint(Vector3 p)
		{
			Vector3 world = rotation * Vector3.Scale(lossyScale, p) + position;
			return world;
		}

		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (p - position);
			Vector3 s = lossyScale;
			return new Vector3(Divide(local.x, s.x), Divide(local.y, s.y), Divide(local.z, s.z));
		}
	}
}
