// Stand-in for the Unity engine (UnityEngine): AssetBundle and AssetBundleManifest, read from bundle folders.
//
// Layout on disk. A bundle file "<name>.unity3d" is stood for by a FOLDER of that name, holding
// one file per asset, named after the asset (any case):
//   <name>.unity3d/<asset>.xml               a config table (ScriptableObject class, read with
//                                            XmlSerializer; see AssetFiles for how the class is
//                                            found: <?unity-class ClassName?> names it when the
//                                            root element alone does not)
//   <name>.unity3d/<asset>.txt | .bytes ...  a TextAsset
//   <name>.unity3d/<asset>.prefab            a prefab: a placeholder carrying components (PrefabText)
//   s.<scene>.unity3d/<scene>.scene          a scene: while the bundle is loaded, <scene> can be
//                                            loaded by Application.LoadLevelAsync (PrefabText)
//   <name>.unity3d/<asset>.<anything else>   art: a blank placeholder GameObject named <asset>
// A bundle that is missing (or is a plain file, like the DES-encrypted BaseConfig.unity3d) still
// opens: asked for a GameObject (or a component, or any Object), it gives a blank placeholder
// named after the asset, as art is not written; any other asset is null.
//
// The manifest. In "<dir>/<folder>.unity3d" (for instance myassets/windows/windows.unity3d), the
// asset "AssetBundleManifest" loaded as an AssetBundleManifest lists every "*.unity3d" file or
// folder under <dir> (relative paths with '/', the manifest bundle itself left out). Bundles have
// no dependencies unless the manifest bundle's folder holds "AssetBundleManifest.txt", one line
// per bundle that has some: "<bundle>: <dependency> <dependency> ..." ('#' starts a comment).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        internal const string ManifestAssetName = "AssetBundleManifest";

        private readonly string bundlePath;
        private readonly string folder;
        private readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        private bool unloaded;

        private AssetBundle(string bundlePath)
        {
            this.bundlePath = bundlePath;
            folder = Directory.Exists(bundlePath) ? bundlePath : null;
            name = Path.GetFileName(bundlePath.TrimEnd('/', '\\'));
            if (folder != null)
            {
                foreach (string scene in Directory.EnumerateFiles(folder, "*.scene"))
                {
                    SceneLoading.AddBundleScene(Path.GetFileNameWithoutExtension(scene), scene, this);
                }
            }
        }

        /// <summary>Opens the bundle at a path (a folder, or missing: see the layout above).</summary>
        internal static AssetBundle Open(string path)
        {
            return new AssetBundle(path);
        }

        public static AssetBundle LoadFromFile(string path)
        {
            return string.IsNullOrEmpty(path) ? null : Open(path);
        }

        public static AssetBundleCreateRequest LoadFromFileAsync(string path)
        {
            return new AssetBundleCreateRequest(LoadFromFile(path));
        }

        /// <summary>Only scene bundles and the old main-asset bundles have one; none here.</summary>
        public Object mainAsset
        {
            get { return null; }
        }

        public bool Contains(string name)
        {
            return !unloaded && AssetFiles.Find(folder, name) != null;
        }

        /// <summary>The names of the assets in the folder, lower case, without extension.</summary>
        public string[] GetAllAssetNames()
        {
            List<string> names = new List<string>();
            if (!unloaded && folder != null)
            {
                foreach (string file in Directory.EnumerateFiles(folder))
                {
                    names.Add(Path.GetFileNameWithoutExtension(file).ToLowerInvariant());
                }
                names.Sort(StringComparer.Ordinal);
            }
            return names.ToArray();
        }

        public Object LoadAsset(string name)
        {
            return LoadAsset(name, typeof(Object));
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            return LoadAsset(name, typeof(T)) as T;
        }

        public Object LoadAsset(string name, Type type)
        {
            if (unloaded)
            {
                Debug.LogError("AssetBundle " + this.name + " was unloaded: cannot load " + name);
                return null;
            }
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentException("The asset name is null or empty.");
            }
            if (type == null)
            {
                throw new ArgumentNullException(nameof(type));
            }
            if (type == typeof(AssetBundleManifest))
            {
                return string.Equals(name, ManifestAssetName, StringComparison.OrdinalIgnoreCase) ? new AssetBundleManifest(bundlePath) : null;
            }
            string key = name.ToLowerInvariant() + "|" + type.FullName;
            Object cached;
            if (loaded.TryGetValue(key, out cached) && cached != null)
            {
                return cached;
            }
            string file = AssetFiles.Find(folder, name);
            Object asset = file != null ? AssetFiles.Load(file, type) : AssetFiles.Placeholder(name, type);
            if (asset != null)
            {
                loaded[key] = asset;
            }
            return asset;
        }

        public AssetBundleRequest LoadAssetAsync(string name)
        {
            return LoadAssetAsync(name, typeof(Object));
        }

        public AssetBundleRequest LoadAssetAsync<T>(string name)
        {
            return LoadAssetAsync(name, typeof(T));
        }

        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            Object asset = LoadAsset(name, type);
            return new AssetBundleRequest(asset != null ? new Object[] { asset } : new Object[0]);
        }

        public Object[] LoadAllAssets()
        {
            return LoadAllAssets(typeof(Object));
        }

        public T[] LoadAllAssets<T>() where T : Object
        {
            Object[] all = LoadAllAssets(typeof(T));
            T[] typed = new T[all.Length];
            for (int i = 0; i < all.Length; i++)
            {
                typed[i] = (T)all[i];
            }
            return typed;
        }

        /// <summary>Every asset of the folder that is of the type asked for, in file name order.</summary>
        public Object[] LoadAllAssets(Type type)
        {
            List<Object> assets = new List<Object>();
            if (unloaded)
            {
                Debug.LogError("AssetBundle " + name + " was unloaded: cannot load its assets");
                return assets.ToArray();
            }
            if (folder == null)
            {
                return assets.ToArray();
            }
            List<string> files = new List<string>(Directory.EnumerateFiles(folder));
            files.Sort(StringComparer.Ordinal);
            foreach (string file in files)
            {
                Object asset = LoadAsset(Path.GetFileNameWithoutExtension(file), type);
                if (asset != null)
                {
                    assets.Add(asset);
                }
            }
            return assets.ToArray();
        }

        public AssetBundleRequest LoadAllAssetsAsync()
        {
            return LoadAllAssetsAsync(typeof(Object));
        }

        public AssetBundleRequest LoadAllAssetsAsync<T>()
        {
            return LoadAllAssetsAsync(typeof(T));
        }

        public AssetBundleRequest LoadAllAssetsAsync(Type type)
        {
            return new AssetBundleRequest(LoadAllAssets(type));
        }

        /// <summary>Frees the bundle; with true, also destroys the assets loaded from it.</summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
            {
                foreach (Object asset in loaded.Values)
                {
                    if (asset != null)
                    {
                        Object.DestroyImmediate(asset, true);
                    }
                }
            }
            loaded.Clear();
            unloaded = true;
            SceneLoading.RemoveBundleScenes(this);
        }
    }

    public class AssetBundleManifest : Object
    {
        private const string DependencyFile = "AssetBundleManifest.txt";

        private readonly List<string> bundles = new List<string>();
        private readonly Dictionary<string, string[]> direct = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Built from the manifest bundle's path: see the layout at the top of this file.</summary>
        internal AssetBundleManifest(string manifestBundlePath)
        {
            name = AssetBundle.ManifestAssetName;
            string full = Path.GetFullPath(manifestBundlePath).TrimEnd('/', '\\');
            string dir = Path.GetDirectoryName(full);
            if (dir != null && Directory.Exists(dir))
            {
                foreach (string entry in Directory.EnumerateFileSystemEntries(dir, "*.unity3d", SearchOption.AllDirectories))
                {
                    string entryFull = Path.GetFullPath(entry).TrimEnd('/', '\\');
                    if (entryFull == full || IsInsideBundle(entryFull, dir))
                    {
                        continue;
                    }
                    bundles.Add(Path.GetRelativePath(dir, entryFull).Replace('\\', '/'));
                }
                bundles.Sort(StringComparer.Ordinal);
            }
            string depFile = AssetFiles.Find(Directory.Exists(full) ? full : null, Path.GetFileNameWithoutExtension(DependencyFile));
            if (depFile != null)
            {
                ReadDependencies(depFile);
            }
        }

        /// <summary>True for a path inside a bundle folder (a bundle does not hold bundles).</summary>
        private static bool IsInsideBundle(string path, string root)
        {
            for (string p = Path.GetDirectoryName(path); p != null && p.Length > root.Length; p = Path.GetDirectoryName(p))
            {
                if (p.EndsWith(".unity3d", StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        private void ReadDependencies(string file)
        {
            foreach (string raw in File.ReadAllLines(file))
            {
                string line = raw;
                int hash = line.IndexOf('#');
                if (hash >= 0)
                {
                    line = line.Substring(0, hash);
                }
                int colon = line.IndexOf(':');
                if (colon <= 0)
                {
                    continue;
                }
                string bundle = line.Substring(0, colon).Trim();
                string[] deps = line.Substring(colon + 1).Split(new[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries);
                direct[bundle] = deps;
            }
        }

        public string[] GetAllAssetBundles()
        {
            return bundles.ToArray();
        }

        public string[] GetDirectDependencies(string assetBundleName)
        {
            string[] deps;
            return direct.TryGetValue(assetBundleName ?? string.Empty, out deps) ? (string[])deps.Clone() : new string[0];
        }

        /// <summary>The dependencies and theirs, each once, nearest first.</summary>
        public string[] GetAllDependencies(string assetBundleName)
        {
            List<string> all = new List<string>();
            Queue<string> todo = new Queue<string>();
            todo.Enqueue(assetBundleName ?? string.Empty);
            while (todo.Count > 0)
            {
                string[] deps;
                if (!direct.TryGetValue(todo.Dequeue(), out deps))
                {
                    continue;
                }
                foreach (string dep in deps)
                {
                    if (!string.Equals(dep, assetBundleName, StringComparison.OrdinalIgnoreCase) && !all.Contains(dep))
                    {
                        all.Add(dep);
                        todo.Enqueue(dep);
                    }
                }
            }
            return all.ToArray();
        }
    }
}
