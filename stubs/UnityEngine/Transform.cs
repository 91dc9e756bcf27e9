// Stand-in for the Unity engine's UnityEngine.Transform: position, rotation and scale of a GameObject
// relative to its parent, the parent/child hierarchy, and the world/local conversions (T * R * S per level).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        internal Vector3 m_LocalPosition;
        internal Quaternion m_LocalRotation = Quaternion.identity;
        internal Vector3 m_LocalScale = Vector3.one;

        internal Transform()
        {
        }

        // ---- local and world values ----

        public Vector3 localPosition
        {
            get { return GetLocalPosition(); }
            set { SetLocalPosition(value); }
        }

        internal virtual Vector3 GetLocalPosition() { return m_LocalPosition; }

        internal virtual void SetLocalPosition(Vector3 value) { m_LocalPosition = value; }

        public Quaternion localRotation
        {
            get { return m_LocalRotation; }
            set { m_LocalRotation = Quaternion.Normalize(value); }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        public Vector3 position
        {
            get { return (object)m_Parent == null ? GetLocalPosition() : m_Parent.TransformPoint(GetLocalPosition()); }
            set { SetLocalPosition((object)m_Parent == null ? value : m_Parent.InverseTransformPoint(value)); }
        }

        public Quaternion rotation
        {
            get { return (object)m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
            set { localRotation = (object)m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles
        {
            get { return m_LocalRotation.eulerAngles; }
            set
            {
                m_LocalRotation = Quaternion.Euler(value);
                m_EulerHint = value;
                m_EulerHintRotation = m_LocalRotation;
            }
        }

        // The angles last given to localEulerAngles, as given (370 stays 370), while the rotation is
        // still the one they made: what the editor shows, read by reflection as the engine allows.
        private Vector3 m_EulerHint;
        private Quaternion m_EulerHintRotation;

        internal RotationOrder rotationOrder { get { return RotationOrder.OrderZXY; } }

        internal Vector3 GetLocalEulerAngles(RotationOrder order)
        {
            return m_LocalRotation == m_EulerHintRotation ? m_EulerHint : m_LocalRotation.eulerAngles;
        }

        /// <summary>
        /// World scale, taken as the product of the local scales up the hierarchy (exact without
        /// rotated non-uniform scale).
        /// </summary>
        public Vector3 lossyScale
        {
            get { return (object)m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
            set { rotation = Quaternion.FromToRotation(Vector3.right, value); }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
            set { rotation = Quaternion.FromToRotation(Vector3.up, value); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
            set { rotation = Quaternion.LookRotation(value); }
        }

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                Matrix4x4 local = Matrix4x4.TRS(GetLocalPosition(), m_LocalRotation, m_LocalScale);
                return (object)m_Parent == null ? local : m_Parent.localToWorldMatrix * local;
            }
        }

        public Matrix4x4 worldToLocalMatrix
        {
            get
            {
                Matrix4x4 inverseLocal = Matrix4x4.Scale(InverseScale(m_LocalScale))
                    * Matrix4x4.Rotate(Quaternion.Inverse(m_LocalRotation))
                    * Matrix4x4.Translate(-GetLocalPosition());
                return (object)m_Parent == null ? inverseLocal : inverseLocal * m_Parent.worldToLocalMatrix;
            }
        }

        private static Vector3 InverseScale(Vector3 s)
        {
            return new Vector3(s.x == 0f ? 0f : 1f / s.x, s.y == 0f ? 0f : 1f / s.y, s.z == 0f ? 0f : 1f / s.z);
        }

        // ---- conversions ----

        public Vector3 TransformPoint(Vector3 position)
        {
            Vector3 p = GetLocalPosition() + m_LocalRotation * Vector3.Scale(m_LocalScale, position);
            return (object)m_Parent == null ? p : m_Parent.TransformPoint(p);
        }

        public Vector3 InverseTransformPoint(Vector3 position)
        {
            Vector3 p = (object)m_Parent == null ? position : m_Parent.InverseTransformPoint(position);
            p = Quaternion.Inverse(m_LocalRotation) * (p - GetLocalPosition());
            return Vector3.Scale(InverseScale(m_LocalScale), p);
        }

        public Vector3 InverseTransformDirection(Vector3 direction)
        {
            return Quaternion.Inverse(rotation) * direction;
        }

        public Vector3 InverseTransformDirection(float x, float y, float z)
        {
            return InverseTransformDirection(new Vector3(x, y, z));
        }

        // ---- hierarchy ----

        public Transform parent
        {
            get { return m_Parent; }
            // Setting parent on a RectTransform logs no warning in this stub, unlike Unity, which
            // logs one that suggests SetParent with worldPositionStays set to false.
            set { SetParent(value, true); }
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        /// <summary>
        /// Moves the Transform under p (null: to the roots) as its last child. With
        /// worldPositionStays the world position, rotation and scale are kept, otherwise the local ones.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if ((object)p == m_Parent)
            {
                return;
            }
            if ((object)p != null && p.IsChildOf(this))
            {
                Debug.LogError("SetParent: '" + p.name + "' is a child of '" + name + "'; the hierarchy would loop.");
                return;
            }
            bool wasActive = m_GameObject.activeInHierarchy;
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            if ((object)m_Parent != null)
            {
                m_Parent.m_Children.Remove(this);
            }
            else
            {
                Lifecycle.RemoveRoot(this);
            }
            m_Parent = p;
            if ((object)p != null)
            {
                p.m_Children.Add(this);
            }
            else
            {
                Lifecycle.AddRoot(this);
            }
            if (worldPositionStays)
            {
                rotation = worldRotation;
                position = worldPosition;
                Vector3 parentScale = (object)p == null ? Vector3.one : p.lossyScale;
                m_LocalScale = Vector3.Scale(worldScale, InverseScale(parentScale));
            }
            if (wasActive != m_GameObject.activeInHierarchy)
            {
                Lifecycle.SyncHierarchy(this);
            }
        }

        public int childCount { get { return m_Children.Count; } }

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= m_Children.Count)
            {
                throw new UnityException("Transform child out of bounds");
            }
            return m_Children[index];
        }

        /// <summary>
        /// The child with this name, inactive ones included; "a/b" goes down a path, one level per name.
        /// </summary>
        public Transform Find(string n)
        {
            // A null name gives null in this stub, unlike Unity, which throws an
            // ArgumentNullException.
            if (n == null)
            {
                return null;
            }
            Transform current = this;
            foreach (string part in n.Split('/'))
            {
                if (part.Length == 0)
                {
                    continue;
                }
                Transform next = null;
                foreach (Transform child in current.m_Children)
                {
                    if (child.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if ((object)next == null)
                {
                    return null;
                }
                current = next;
            }
            return current;
        }

        /// <summary>
        /// True for the Transform itself and for any of its descendants of p.
        /// </summary>
        public bool IsChildOf(Transform parent)
        {
            for (Transform t = this; (object)t != null; t = t.m_Parent)
            {
                if (t == (object)parent)
                {
                    return true;
                }
            }
            return false;
        }

        private List<Transform> SiblingList
        {
            get { return (object)m_Parent == null ? Lifecycle.Roots : m_Parent.m_Children; }
        }

        public IEnumerator GetEnumerator()
        {
            return new ChildEnumerator(this);
        }

        /// <summary>
        /// Takes the place of another Transform on the same GameObject (AddComponent of a Transform
        /// type): same parent and sibling slot, same children and local values.
        /// </summary>
        internal virtual void TakeOverFrom(Transform old)
        {
            m_Parent = old.m_Parent;
            List<Transform> siblings = old.SiblingList;
            int index = siblings.IndexOf(old);
            if (index >= 0)
            {
                siblings[index] = this;
            }
            foreach (Transform child in old.m_Children)
            {
                child.m_Parent = this;
                m_Children.Add(child);
            }
            old.m_Children.Clear();
            m_LocalRotation = old.m_LocalRotation;
            m_LocalScale = old.m_LocalScale;
            SetLocalPosition(old.GetLocalPosition());
        }

        private sealed class ChildEnumerator : IEnumerator
        {
            private readonly Transform m_Outer;
            private int m_Index = -1;

            internal ChildEnumerator(Transform outer)
            {
                m_Outer = outer;
            }

            public object Current { get { return m_Outer.GetChild(m_Index); } }

            public bool MoveNext()
            {
                return ++m_Index < m_Outer.childCount;
            }

            public void Reset()
            {
                m_Index = -1;
            }
        }
    }
}
