// Stand-in for the Unity engine (UnityEngine): skeleton of the object model, fleshed out in the other Core files.
namespace UnityEngine
{
    public partial class Object { }
    public partial class Component : Object { }
    public partial class Behaviour : Component { }
    public partial class MonoBehaviour : Behaviour { }
    public partial class GameObject : Object { }
    public partial class Transform : Component, System.Collections.IEnumerable
    {
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetChildEnumerator(); }
    }
    public partial class ScriptableObject : Object { }
}
