// Stand-in for the Unity engine (UnityEngine): Resources, read from the folder the host sets.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Resources.Load("dir/name") reads {resources folder}/dir/name.* (parts matched in any case;
    /// the folder is Application.SetFolders' fourth argument), a file standing for an asset as
    /// described in AssetFiles. Art that is not on disk gives a blank placeholder GameObject named
    /// after the asset. What was loaded is kept (and given again) until it is destroyed or
    /// UnloadUnusedAssets runs.
    /// </summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            string key = path.ToLowerInvariant() + "|" + systemTypeInstance.FullName;
            Object cached;
            if (loaded.TryGetValue(key, out cached) && cached != null)
            {
                return cached;
            }
            string file = AssetFiles.FindPath(Application.resourcesPath, path);
            Object asset;
            if (file == null)
            {
                string name = path.Replace('\\', '/').TrimEnd('/');
                asset = AssetFiles.Placeholder(name.Substring(name.LastIndexOf('/') + 1), systemTypeInstance);
            }
            else
            {
                asset = AssetFiles.Load(file, systemTypeInstance);
            }
            if (asset != null)
            {
                loaded[key] = asset;
            }
            return asset;
        }

        /// <summary>Drops what Load kept and collects garbage.</summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            loaded.Clear();
            GC.Collect();
            return new AsyncOperation();
        }
    }
}
