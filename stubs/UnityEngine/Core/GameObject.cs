// Stand-in for the Unity engine (UnityEngine): GameObject, its components, active state, tags, SendMessage and Find.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed partial class GameObject : Object
    {
        [ThreadStatic] internal static GameObject s_Constructing;

        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        private string m_Tag = "Untagged";
        private int m_Layer;
        /// <summary>Active in a scene and not being destroyed: the state the life cycle last saw.</summary>
        internal bool m_Live;
        /// <summary>A loaded asset (a prefab placeholder): not in the scene, never awake, copied by Instantiate.</summary>
        internal bool m_IsAsset;
        /// <summary>Inside a placeholder: Find makes missing children, GetComponent adds missing components.</summary>
        internal bool m_Lenient;
        internal bool m_KeepOnLoad;
        internal bool m_Destroying;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true) { }

        public GameObject(string name, params Type[] components) : this(name, true)
        {
            if (components == null) return;
            foreach (Type t in components) AddComponent(t);
        }

        private GameObject(string name, bool inScene)
        {
            this.name = name;
            GameObject previous = s_Constructing;
            s_Constructing = this;
            try { m_Transform = new Transform(); }
            finally { s_Constructing = previous; }
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            if (inScene)
            {
                Host.AddRoot(this);
                m_Live = true;
            }
        }

        /// <summary>A blank placeholder asset named after art that is not on disk (see DESIGN.md).</summary>
        internal static GameObject CreatePlaceholder(string name)
        {
            GameObject go = new GameObject(name, false);
            go.m_IsAsset = true;
            go.m_Lenient = true;
            return go;
        }

        /// <summary>Copies go and its children (components made, not yet awake, fields copied later by Instantiate).</summary>
        internal static GameObject CloneTree(GameObject go, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(go.name, false);
            copy.m_ActiveSelf = go.m_ActiveSelf;
            copy.m_Tag = go.m_Tag;
            copy.m_Layer = go.m_Layer;
            copy.m_Lenient = go.m_Lenient;
            Transform from = go.m_Transform, to = copy.m_Transform;
            to.m_LocalPosition = from.m_LocalPosition;
            to.m_LocalRotation = from.m_LocalRotation;
            to.m_LocalScale = from.m_LocalScale;
            map[go] = copy;
            map[from] = to;
            if (parent is not null)
            {
                to.m_Parent = parent;
                parent.m_Children.Add(to);
            }
            foreach (Component c in go.m_Components)
            {
                if (c is Transform) continue;
                Component nc = copy.CreateComponent(c.GetType());
                if (nc is null) continue;
                if (c is Behaviour b) ((Behaviour)nc).m_Enabled = b.m_Enabled;
                copy.m_Components.Add(nc);
                map[c] = nc;
            }
            foreach (Transform child in from.m_Children.ToArray()) CloneTree(child.m_GameObject, to, map);
            return copy;
        }

        public Transform transform { get { return m_Transform; } }

        public GameObject gameObject { get { return this; } }

        public string tag
        {
            get { return m_Tag; }
            // Any string is accepted here, and null becomes Untagged; Unity instead raises an
            // error for a tag that is not defined in its tag list.
            set { m_Tag = value ?? "Untagged"; }
        }

        public int layer
        {
            get { return m_Layer; }
            // Any number is stored here; Unity logs an error for a layer outside 0 to 31.
            set { m_Layer = value; }
        }

        // ---- Active state ----

        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed) return false;
                Transform t = m_Transform;
                while (true)
                {
                    if (!t.m_GameObject.m_ActiveSelf) return false;
                    if (t.m_Parent is null) return !t.m_GameObject.m_IsAsset;
                    t = t.m_Parent;
                }
            }
        }

        public void SetActive(bool value)
        {
            // A destroyed object is silently ignored here; Unity throws a
            // MissingReferenceException when SetActive is called on a destroyed GameObject.
            if (m_Destroyed || m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            PropagateLive();
        }

        /// <summary>Brings this object and its children to their new live state: Awake and OnEnable when they come alive,
        /// OnDisable (and their coroutines stop) when they stop, in hierarchy order.</summary>
        internal void PropagateLive()
        {
            Transform p = m_Transform.m_Parent;
            Propagate(p is null ? !m_IsAsset : p.m_GameObject.m_Live, true);
        }

        private void Propagate(bool parentLive, bool force)
        {
            bool live = parentLive && m_ActiveSelf && !m_Destroyed && !m_Destroying;
            if (live == m_Live && !force) return;
            if (live != m_Live)
            {
                m_Live = live;
                foreach (Component c in m_Components.ToArray())
                {
                    if (c is MonoBehaviour mb)
                    {
                        mb.UpdateState();
                        if (!m_Live) mb.StopCoroutinesInternal();
                    }
                }
                if (m_Live != live) return;
            }
            foreach (Transform child in m_Transform.m_Children.ToArray())
            {
                if (ReferenceEquals(child.m_Parent, m_Transform)) child.m_GameObject.Propagate(m_Live, false);
            }
        }

        // ---- Components ----

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            // Unity throws a MissingReferenceException here; this stub only logs an error and
            // returns null.
            if (m_Destroyed) { Debug.LogError("AddComponent on a destroyed GameObject"); return null; }
            if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract
                || componentType == typeof(Transform) || componentType.ContainsGenericParameters)
            {
                Debug.LogError("AddComponent: cannot add a component of type " + componentType + " to '" + name + "'");
                return null;
            }
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                // Only the first type of each RequireComponent is added here, while Unity adds
                // every type the attribute names.
                if (req.m_Type0 != null && FindComponent(req.m_Type0) is null && !req.m_Type0.IsAbstract) AddComponent(req.m_Type0);
            }
            // A second component is added even when its type carries DisallowMultipleComponent and
            // one is already present; Unity refuses to add it.
            Component c = CreateComponent(componentType);
            if (c is null) return null;
            m_Components.Add(c);
            if (c is MonoBehaviour mb) mb.UpdateState();
            return c;
        }

        private Component CreateComponent(Type type)
        {
            GameObject previous = s_Constructing;
            s_Constructing = this;
            try
            {
                Component c = (Component)Activator.CreateInstance(type, true);
                c.m_GameObject = this;
                return c;
            }
            catch (Exception e)
            {
                Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
                return null;
            }
            finally { s_Constructing = previous; }
        }

        internal void RemoveComponent(Component c)
        {
            m_Components.RemoveAll(x => ReferenceEquals(x, c));
        }

        internal Component FindComponent(Type type)
        {
            foreach (Component c in m_Components)
            {
                if (type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        public Component GetComponent(Type type)
        {
            Component c = FindComponent(type);
            // On a placeholder, a missing component is added and returned here; Unity's
            // GetComponent never adds a component and gives null instead.
            if (c is null && m_Lenient && !m_Destroyed && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract
                && !type.ContainsGenericParameters && type != typeof(Component) && type != typeof(Behaviour) && type != typeof(MonoBehaviour))
            {
                c = AddComponent(type);
                // The renderers of art carry their material: a placeholder's gets a blank one.
                Renderer r = c as Renderer;
                if (r != null)
                    r.sharedMaterial = new Material((Shader)null) { name = name };
            }
            return c;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public T[] GetComponents<T>()
        {
            return Collect<T>(false, false, false);
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] found = Collect<T>(true, includeInactive, true);
            return found.Length > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return Collect<T>(true, includeInactive, false);
        }

        private T[] Collect<T>(bool children, bool includeInactive, bool firstOnly)
        {
            List<Component> found = new List<Component>();
            CollectInto(typeof(T), children, includeInactive, firstOnly, found);
            T[] result = new T[found.Count];
            for (int i = 0; i < result.Length; i++) result[i] = (T)(object)found[i];
            return result;
        }

        private void CollectInto(Type type, bool children, bool includeInactive, bool firstOnly, List<Component> found)
        {
            if (!children)
            {
                foreach (Component c in m_Components) if (type.IsInstanceOfType(c)) found.Add(c);
                return;
            }
            if (!includeInactive)
            {
                // Active by the active flags up the chain (a prefab asset counts, as in Unity).
                for (Transform t = m_Transform; t is not null; t = t.m_Parent) if (!t.m_GameObject.m_ActiveSelf) return;
            }
            CollectTree(m_Transform, type, includeInactive, firstOnly, found);
        }

        private static bool CollectTree(Transform t, Type type, bool includeInactive, bool firstOnly, List<Component> found)
        {
            foreach (Component c in t.m_GameObject.m_Components)
            {
                if (!type.IsInstanceOfType(c)) continue;
                found.Add(c);
                if (firstOnly) return true;
            }
            foreach (Transform child in t.m_Children)
            {
                if (!includeInactive && !child.m_GameObject.m_ActiveSelf) continue;
                if (CollectTree(child, type, includeInactive, firstOnly, found)) return true;
            }
            return false;
        }

        // ---- Messages ----

        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            // Messages reach this object's behaviours whether or not the object is active; Unity
            // sends no messages to an inactive object.
            if (!Deliver(methodName, value) && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        /// <summary>Calls methodName (with value when it takes one argument) on every MonoBehaviour of this object.</summary>
        internal bool Deliver(string methodName, object value)
        {
            bool received = false;
            foreach (Component c in m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb is null || mb.m_Destroyed) continue;
                MethodInfo m = MessageTable.FindMessage(mb.GetType(), methodName);
                if (m == null) continue;
                received = true;
                ParameterInfo[] ps = m.GetParameters();
                object[] args = null;
                if (ps.Length == 1)
                {
                    Type pt = ps[0].ParameterType;
                    args = new object[] { value == null && pt.IsValueType ? Activator.CreateInstance(pt) : value };
                }
                Host.Call(m, mb, args);
            }
            return received;
        }

        // ---- Find ----

        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (name.IndexOf('/') >= 0)
            {
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string first = slash < 0 ? path : path.Substring(0, slash);
                string rest = slash < 0 ? string.Empty : path.Substring(slash + 1);
                foreach (GameObject root in Host.RootList)
                {
                    if (!root.m_Live || root.name != first) continue;
                    Transform t = root.m_Transform.FindStrict(rest);
                    if (t is not null && t.m_GameObject.m_Live) return t.m_GameObject;
                }
                return null;
            }
            foreach (GameObject go in Host.AllLiveObjects())
            {
                if (go.name == name) return go;
            }
            return null;
        }

        public static GameObject FindWithTag(string tag)
        {
            // A tag that is not defined just gives null in this stub; Unity throws for it.
            foreach (GameObject go in Host.AllLiveObjects())
            {
                if (go.m_Tag == tag) return go;
            }
            return null;
        }

        // ---- Destroy ----

        /// <summary>DestroyImmediate of a GameObject: OnDisable, then OnDestroy, then it and its children are gone.</summary>
        internal void DestroyTree()
        {
            if (m_Destroyed || m_Destroying) return;
            List<GameObject> all = new List<GameObject>();
            CollectTree(this, all);
            foreach (GameObject go in all) go.m_Destroying = true;
            PropagateLive();
            foreach (GameObject go in all)
            {
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (c is MonoBehaviour mb) mb.DestroyBehaviour();
                }
            }
            Transform parent = m_Transform.m_Parent;
            if (parent is not null) parent.m_Children.Remove(m_Transform);
            else Host.RemoveRoot(this);
            foreach (GameObject go in all)
            {
                foreach (Component c in go.m_Components) c.m_Destroyed = true;
                go.m_Destroyed = true;
            }
        }

        private static void CollectTree(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform child in go.m_Transform.m_Children) CollectTree(child.m_GameObject, all);
        }
    }
}
