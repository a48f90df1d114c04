// Stand-in for the Unity engine (UnityEngine): Renderer and its kinds (mesh, skinned mesh, line); they keep their materials and settings, and draw nothing.
using System.Collections.Generic;

namespace UnityEngine.Rendering
{
    /// <summary>
    /// Unity's ShadowCastingMode also has TwoSided and ShadowsOnly; this stub has only Off and On.
    /// </summary>
    public enum ShadowCastingMode
    {
        Off = 0,
        On = 1,
    }
}

namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material[] m_Materials = new Material[0];
        // Which slots already hold this renderer's own copy, made by the material(s) getter; a copy of the renderer owns none.
        [System.NonSerialized] private bool[] m_OwnedStore = new bool[0];

        private bool[] m_Owned
        {
            get
            {
                if (m_OwnedStore == null || m_OwnedStore.Length != m_Materials.Length) m_OwnedStore = new bool[m_Materials.Length];
                return m_OwnedStore;
            }
            set { m_OwnedStore = value; }
        }

        public bool enabled { get; set; } = true;
        public Rendering.ShadowCastingMode shadowCastingMode { get; set; } = Rendering.ShadowCastingMode.On;
        public bool receiveShadows { get; set; } = true;
        public bool useLightProbes { get; set; } = true;

        // The shared material is the asset itself: changing it changes every renderer that uses it.
        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set
            {
                if (m_Materials.Length == 0) SetMaterials(new Material[] { value }, false);
                else { m_Materials[0] = value; m_Owned[0] = false; }
            }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_Materials.Clone(); }
            set { SetMaterials(value, false); }
        }

        // The renderer's own material: the first read copies the shared one, as Unity does, so changes stay on this renderer.
        public Material material
        {
            get { return m_Materials.Length > 0 ? OwnCopy(0) : null; }
            set
            {
                if (m_Materials.Length == 0) SetMaterials(new Material[] { value }, true);
                else { m_Materials[0] = value; m_Owned[0] = true; }
            }
        }

        public Material[] materials
        {
            get
            {
                for (int i = 0; i < m_Materials.Length; i++) OwnCopy(i);
                return (Material[])m_Materials.Clone();
            }
            set { SetMaterials(value, true); }
        }

        private void SetMaterials(Material[] value, bool owned)
        {
            m_Materials = value != null ? (Material[])value.Clone() : new Material[0];
            m_Owned = new bool[m_Materials.Length];
            for (int i = 0; i < m_Owned.Length; i++) m_Owned[i] = owned;
        }

        private Material OwnCopy(int index)
        {
            Material shared = m_Materials[index];
            if (!m_Owned[index] && shared != null)
            {
                Material copy = new Material(shared);
                copy.name = shared.name + " (Instance)";
                m_Materials[index] = copy;
            }
            m_Owned[index] = true;
            return m_Materials[index];
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
        public Transform[] bones { get; set; } = new Transform[0];
    }

    public class LineRenderer : Renderer
    {
        private readonly List<Vector3> m_Positions = new List<Vector3>();

        public int positionCount
        {
            get { return m_Positions.Count; }
            set
            {
                while (m_Positions.Count > value) m_Positions.RemoveAt(m_Positions.Count - 1);
                while (m_Positions.Count < value) m_Positions.Add(Vector3.zero);
            }
        }
        public void SetVertexCount(int count) { positionCount = count; }
        public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }
        public Vector3 GetPosition(int index) { return m_Positions[index]; }
    }

    /// <summary>
    /// Unity's LightShadows also has Soft, which this stub lacks.
    /// </summary>
    public enum LightShadows
    {
        None = 0,
        Hard = 1,
    }

    public enum FogMode
    {
        Linear = 1,
        Exponential = 2,
        ExponentialSquared = 3,
    }

    public class Light : Behaviour
    {
        public LightShadows shadows { get; set; } = LightShadows.None;
    }
}
