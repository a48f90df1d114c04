// Stand-in for the Unity engine (UnityEngine): Transform, the hierarchy with local and world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        internal Vector3 m_LocalPosition = Vector3.zero;
        internal Quaternion m_LocalRotation = Quaternion.identity;
        internal Vector3 m_LocalScale = Vector3.one;

        internal Transform() { }

        // ---- Hierarchy ----

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform parent) { SetParent(parent, true); }

        /// <summary>Moves this object under parent (null: a scene root), last among its children; with worldPositionStays
        /// the world position, rotation and scale are kept, otherwise the local ones.</summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent is not null && parent.m_Destroyed) parent = null;
            if (ReferenceEquals(parent, m_Parent)) return;
            for (Transform t = parent; t is not null; t = t.m_Parent)
            {
                if (ReferenceEquals(t, this))
                {
                    Debug.LogError("SetParent: '" + name + "' cannot be put under itself or one of its children");
                    return;
                }
            }
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            if (m_Parent is not null) m_Parent.m_Children.Remove(this);
            else Host.RemoveRoot(m_GameObject);
            m_Parent = parent;
            if (parent is not null) parent.m_Children.Add(this);
            else Host.AddRoot(m_GameObject);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                m_LocalScale = parent is null ? ws : Divide(ws, parent.lossyScale);
            }
            m_GameObject.PropagateLive();
        }

        public int childCount { get { return m_Children.Count; } }

        public Transform GetChild(int index) { return m_Children[index]; }

        internal Transform root
        {
            get
            {
                Transform t = this;
                while (t.m_Parent is not null) t = t.m_Parent;
                return t;
            }
        }

        /// <summary>The descendant at a '/'-separated path of child names, or null. Inside a placeholder a missing
        /// path is made, as empty placeholder children.</summary>
        public Transform Find(string name)
        {
            if (name == null) throw new System.ArgumentNullException(nameof(name));
            Transform found = FindStrict(name);
            // In Unity, Find never creates objects: a missing path always gives null there.
            if (found is not null || !m_GameObject.m_Lenient) return found;
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = t.Child(part);
                if (next is null)
                {
                    GameObject go = new GameObject(part);
                    go.m_Lenient = true;
                    next = go.m_Transform;
                    next.SetParent(t, false);
                }
                t = next;
            }
            return t;
        }

        /// <summary>Obsolete alias of Find.</summary>
        public Transform FindChild(string name) { return Find(name); }

        internal Transform FindStrict(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                t = t.Child(part);
                if (t is null) return null;
            }
            return t;
        }

        private Transform Child(string name)
        {
            foreach (Transform child in m_Children)
            {
                if (child.m_GameObject.name == name) return child;
            }
            return null;
        }

        /// <summary>The children in order; like Unity's, it reads the child at each index as it goes.</summary>
        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < m_Children.Count; i++) yield return m_Children[i];
        }

        // ---- Local values ----

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return m_LocalRotation; }
            set { m_LocalRotation = value; }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        // ---- World values, from the parent chain ----

        public Vector3 position
        {
            get { return m_Parent is null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
            set { m_LocalPosition = m_Parent is null ? value : m_Parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_Parent is null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
            set { m_LocalRotation = m_Parent is null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        /// <summary>The world scale, as the product of the local scales (as Unity's, approximate under rotation).</summary>
        internal Vector3 lossyScale
        {
            get { return m_Parent is null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Vector3 TransformPoint(Vector3 position)
        {
            for (Transform t = this; t is not null; t = t.m_Parent)
            {
                position = t.m_LocalPosition + t.m_LocalRotation * Vector3.Scale(t.m_LocalScale, position);
            }
            return position;
        }

        public Vector3 InverseTransformPoint(Vector3 position)
        {
            if (m_Parent is not null) position = m_Parent.InverseTransformPoint(position);
            return Divide(Quaternion.Inverse(m_LocalRotation) * (position - m_LocalPosition), m_LocalScale);
        }

        private static Vector3 Divide(Vector3 v, Vector3 s)
        {
            return new Vector3(s.x == 0f ? 0f : v.x / s.x, s.y == 0f ? 0f : v.y / s.y, s.z == 0f ? 0f : v.z / s.z);
        }

        // ---- Moving ----

        public void Rotate(Vector3 eulerAngles) { m_LocalRotation = m_LocalRotation * Quaternion.Euler(eulerAngles); }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 dir = worldPosition - position;
            if (dir.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(dir, Vector3.up);
        }
    }
}
