// Stand-in for the Unity engine (UnityEngine): Mesh (vertices and submesh triangles as plain arrays) and CombineInstance.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct CombineInstance
    {
        public Mesh mesh { get; set; }
        public int subMeshIndex { get; set; }
        public Matrix4x4 transform { get; set; }
    }

    public class Mesh : Object
    {
        private Vector3[] m_Vertices = new Vector3[0];
        private List<int[]> m_SubMeshes = new List<int[]> { new int[0] };

        public Mesh() { name = string.Empty; }

        public Vector3[] vertices
        {
            get { return (Vector3[])m_Vertices.Clone(); }
            set { m_Vertices = value != null ? (Vector3[])value.Clone() : new Vector3[0]; }
        }
        public int vertexCount { get { return m_Vertices.Length; } }

        public int subMeshCount
        {
            get { return m_SubMeshes.Count; }
            set
            {
                List<int[]> subs = new List<int[]>(m_SubMeshes);
                while (subs.Count > value && subs.Count > 1) subs.RemoveAt(subs.Count - 1);
                while (subs.Count < value) subs.Add(new int[0]);
                m_SubMeshes = subs;
            }
        }

        // All submeshes' triangles together; setting them makes one submesh.
        public int[] triangles
        {
            get { List<int> all = new List<int>(); foreach (int[] t in m_SubMeshes) all.AddRange(t); return all.ToArray(); }
            set { m_SubMeshes = new List<int[]> { value != null ? (int[])value.Clone() : new int[0] }; }
        }
        public int[] GetTriangles(int submesh) { return (int[])m_SubMeshes[submesh].Clone(); }
        /// <summary>
        /// Neither the indices nor their count are checked here. Unity rejects, with an error,
        /// triangles that point past the vertex count or whose index count is not a multiple of
        /// three.
        /// </summary>
        public void SetTriangles(int[] triangles, int submesh)
        {
            List<int[]> subs = new List<int[]>(m_SubMeshes);
            subs[submesh] = triangles != null ? (int[])triangles.Clone() : new int[0];
            m_SubMeshes = subs;
        }

        public void Clear()
        {
            m_Vertices = new Vector3[0];
            m_SubMeshes = new List<int[]> { new int[0] };
        }

        // Appends each instance's chosen submesh; with mergeSubMeshes false each becomes its own submesh, in order.
        // With useMatrices, each instance's vertices are moved by its transform.
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
        {
            List<Vector3> verts = new List<Vector3>();
            List<int[]> subs = new List<int[]>();
            List<int> merged = new List<int>();
            foreach (CombineInstance ci in combine)
            {
                int offset = verts.Count;
                int[] tris = new int[0];
                if (ci.mesh != null)
                {
                    foreach (Vector3 v in ci.mesh.m_Vertices) verts.Add(useMatrices ? ci.transform.MultiplyPoint3x4(v) : v);
                    if (ci.subMeshIndex >= 0 && ci.subMeshIndex < ci.mesh.m_SubMeshes.Count) tris = ci.mesh.m_SubMeshes[ci.subMeshIndex];
                }
                int[] shifted = new int[tris.Length];
                for (int i = 0; i < tris.Length; i++) shifted[i] = tris[i] + offset;
                if (mergeSubMeshes) merged.AddRange(shifted);
                else subs.Add(shifted);
            }
            if (mergeSubMeshes) subs.Add(merged.ToArray());
            if (subs.Count == 0) subs.Add(new int[0]);
            m_Vertices = verts.ToArray();
            m_SubMeshes = subs;
        }
    }
}
