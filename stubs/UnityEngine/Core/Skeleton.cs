// Stand-in for the Unity engine (UnityEngine): ScriptableObject's place in the object model (its loading is in IO/).
namespace UnityEngine
{
    public partial class ScriptableObject : Object { }
}
