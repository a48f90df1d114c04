// Stand-in for the Unity engine (UnityEngine): ScriptableObject creation.
using System;

namespace UnityEngine
{
    public partial class ScriptableObject
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            if (type == null || !typeof(ScriptableObject).IsAssignableFrom(type) || type.IsAbstract)
            {
                Debug.LogError("ScriptableObject.CreateInstance: " + type + " is not a ScriptableObject class");
                return null;
            }
            // Only the constructor runs here. Unity also calls the new instance's Awake and
            // OnEnable.
            return (ScriptableObject)Activator.CreateInstance(type, true);
        }
    }
}
