// Stand-in for the Unity engine (UnityEngine): NavMesh and NavMeshPath; with no baked mesh, every path is the straight line.
namespace UnityEngine
{
    public enum NavMeshPathStatus
    {
        PathComplete = 0,
        PathPartial = 1,
        PathInvalid = 2,
    }

    public sealed class NavMeshPath
    {
        private Vector3[] m_Corners = new Vector3[0];

        public Vector3[] corners { get { return (Vector3[])m_Corners.Clone(); } }
        public NavMeshPathStatus status { get; private set; } = NavMeshPathStatus.PathInvalid;

        public void ClearCorners() { m_Corners = new Vector3[0]; status = NavMeshPathStatus.PathInvalid; }

        internal void Set(Vector3[] corners, NavMeshPathStatus status) { m_Corners = corners; this.status = status; }
    }

    public static class NavMesh
    {
        // The path runs straight from source to target: two corners, complete; an area mask of 0 allows no area.
        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            if (areaMask == 0)
            {
                path.ClearCorners();
                return false;
            }
            path.Set(new Vector3[] { sourcePosition, targetPosition }, NavMeshPathStatus.PathComplete);
            return true;
        }
    }
}
