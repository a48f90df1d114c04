// Stand-in for the Unity engine (UnityEngine): Component and Behaviour, the parts attached to a GameObject.
namespace UnityEngine
{
    public partial class Component : Object
    {
        internal GameObject m_GameObject = GameObject.s_Constructing;

        public GameObject gameObject { get { return m_GameObject; } }

        /// <summary>
        /// A component with no GameObject gives a null transform in this stub; in Unity every
        /// component belongs to a GameObject, so its transform is never null.
        /// </summary>
        public Transform transform { get { return m_GameObject is null ? null : m_GameObject.m_Transform; } }

        internal override string GetName() { return m_GameObject is null ? base.GetName() : m_GameObject.name; }

        internal override void SetName(string value)
        {
            if (m_GameObject is null) base.SetName(value);
            else m_GameObject.name = value;
        }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
    }

    public partial class Behaviour : Component
    {
        internal bool m_Enabled = true;

        /// <summary>A MonoBehaviour gets OnEnable / OnDisable when this changes on a live object.</summary>
        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (this is MonoBehaviour mb) mb.UpdateState();
            }
        }

        public bool isActiveAndEnabled { get { return m_Enabled && m_GameObject is not null && m_GameObject.m_Live; } }
    }
}
