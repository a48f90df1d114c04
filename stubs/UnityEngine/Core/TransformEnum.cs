// Stand-in for the Unity engine (UnityEngine): iterating a Transform's children.
namespace UnityEngine
{
    public partial class Transform
    {
        private System.Collections.IEnumerator GetChildEnumerator() { yield break; }
    }
}
