// Stand-in for the Unity engine (UnityEngine): Application (platform, folders, scenes, quit) and its enums.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.NetworkInformation;

namespace UnityEngine
{
    /// <summary>The platforms the game tests for; this player is always WindowsPlayer (its bundle folder is "windows").</summary>
    public enum RuntimePlatform
    {
        OSXEditor,
        OSXPlayer,
        WindowsPlayer,
        OSXWebPlayer,
        WindowsWebPlayer,
        WindowsEditor,
        IPhonePlayer,
        XBOX,
        XBOX360,
        Android,
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork,
    }

    /// <summary>The machine's language, worked out from the current UI culture.</summary>
    public enum SystemLanguage
    {
        Chinese,
        English,
        French,
        German,
        Indonesian,
        Japanese,
        Korean,
        Portuguese,
        Russian,
        Spanish,
        Thai,
        Turkish,
        Vietnamese,
        ChineseSimplified,
        ChineseTraditional,
        Unknown,
    }

    public sealed class Application
    {
        public delegate void AdvertisingIdentifierCallback(string advertisingId, bool trackingEnabled, string errorMsg);

        private static string streamingAssets;
        private static string persistentData;
        private static string data;
        private static string resources;
        private static string product;
        private static string appVersion;
        private static bool quitRequested;

        /// <summary>
        /// Set by the host (the player) before the game starts: the folders that stand for the
        /// player's StreamingAssets, its persistent data (PlayerPrefs live there), its data folder
        /// and the folder that Resources.Load reads. A null argument keeps the default.
        /// </summary>
        public static void SetFolders(string streamingAssets, string persistentData, string data, string resources)
        {
            Application.streamingAssets = Normalize(streamingAssets);
            Application.persistentData = Normalize(persistentData);
            Application.data = Normalize(data);
            Application.resources = Normalize(resources);
            PlayerPrefs.Reload();
        }

        /// <summary>Set by the host: the product name and the version string (PlayerSettings in a real build).</summary>
        public static void SetProduct(string productName, string version)
        {
            product = productName;
            appVersion = version;
        }

        /// <summary>
        /// Set by the host: the scenes of the build, in build order. The first one is the scene the
        /// player starts in. CanStreamedLevelBeLoaded answers from this list.
        /// </summary>
        public static void SetBuildScenes(params string[] names)
        {
            SceneLoading.SetBuildScenes(names);
        }

        /// <summary>True once the game called Quit; the host reads it and stops.</summary>
        public static bool IsQuitRequested { get { return quitRequested; } }

        public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }

        public static bool isEditor { get { return false; } }

        public static bool isMobilePlatform { get { return false; } }

        public static bool isConsolePlatform { get { return false; } }

        public static bool isWebPlayer { get { return false; } }

        /// <summary>Only a web player has one; empty everywhere else.</summary>
        public static string absoluteURL { get { return string.Empty; } }

        public static bool isPlaying { get { return true; } }

        public static string dataPath
        {
            get { return data ?? Normalize(AppContext.BaseDirectory); }
        }

        public static string streamingAssetsPath
        {
            get { return streamingAssets ?? dataPath + "/StreamingAssets"; }
        }

        public static string persistentDataPath
        {
            get
            {
                if (persistentData != null)
                {
                    return persistentData;
                }
                return Normalize(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), productName));
            }
        }

        /// <summary>The folder Resources.Load reads (the build's Resources content).</summary>
        internal static string resourcesPath
        {
            get { return resources ?? dataPath + "/Resources"; }
        }

        public static string productName
        {
            get { return product ?? (System.Reflection.Assembly.GetEntryAssembly()?.GetName().Name ?? "Player"); }
        }

        public static string version
        {
            get { return appVersion ?? (System.Reflection.Assembly.GetEntryAssembly()?.GetName().Version?.ToString(3) ?? "1.0"); }
        }

        public static int targetFrameRate { get; set; } = -1;

        public static bool runInBackground { get; set; }

        /// <summary>A desktop counts as on a local network while any network interface (loopback included) is up.</summary>
        public static NetworkReachability internetReachability
        {
            get
            {
                try
                {
                    foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
                    {
                        if (ni.OperationalStatus == OperationalStatus.Up || ni.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                        {
                            return NetworkReachability.ReachableViaLocalAreaNetwork;
                        }
                    }
                }
                catch (NetworkInformationException)
                {
                }
                return NetworkReachability.NotReachable;
            }
        }

        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo c = CultureInfo.CurrentUICulture;
                switch (c.TwoLetterISOLanguageName)
                {
                    case "zh":
                        string n = c.Name;
                        if (n.Contains("Hant") || n.EndsWith("TW") || n.EndsWith("HK") || n.EndsWith("MO"))
                        {
                            return SystemLanguage.ChineseTraditional;
                        }
                        return SystemLanguage.ChineseSimplified;
                    case "en": return SystemLanguage.English;
                    case "fr": return SystemLanguage.French;
                    case "de": return SystemLanguage.German;
                    case "id": return SystemLanguage.Indonesian;
                    case "ja": return SystemLanguage.Japanese;
                    case "ko": return SystemLanguage.Korean;
                    case "pt": return SystemLanguage.Portuguese;
                    case "ru": return SystemLanguage.Russian;
                    case "es": return SystemLanguage.Spanish;
                    case "th": return SystemLanguage.Thai;
                    case "tr": return SystemLanguage.Turkish;
                    case "vi": return SystemLanguage.Vietnamese;
                    case "iv": return SystemLanguage.English;
                    default: return SystemLanguage.Unknown;
                }
            }
        }

        /// <summary>Only iOS and Android have an advertising id: false, and the callback is not called.</summary>
        public static bool RequestAdvertisingIdentifierAsync(AdvertisingIdentifierCallback delegateMethod)
        {
            return false;
        }

        /// <summary>No browser here: the URL is written to the console.</summary>
        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL: " + url);
        }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            quitRequested = true;
        }

        public static bool CanStreamedLevelBeLoaded(string levelName)
        {
            return SceneLoading.IsInBuild(levelName) || SceneLoading.SceneFile(levelName) != null;
        }

        public static bool CanStreamedLevelBeLoaded(int levelIndex)
        {
            return SceneLoading.IsInBuild(levelIndex);
        }

        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            return SceneLoading.Start(levelName, false);
        }

        public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
        {
            return SceneLoading.Start(levelName, true);
        }

        private static string Normalize(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            path = Path.GetFullPath(path).Replace('\\', '/');
            return path.Length > 1 ? path.TrimEnd('/') : path;
        }
    }

    /// <summary>
    /// Loading a scene destroys every root that DontDestroyOnLoad does not keep (an additive load
    /// destroys nothing), then builds the roots of its scene file when a loaded scene bundle holds
    /// one ("s.name.unity3d/name.scene", see PrefabText); otherwise the scene is empty. The loads
    /// run in the order asked; each one activates on a frame after the one it was asked in, once
    /// its allowSceneActivation is true.
    /// </summary>
    internal static class SceneLoading
    {
        private static readonly List<string> buildScenes = new List<string>();
        private static readonly List<SceneLoadOperation> pending = new List<SceneLoadOperation>();
        /// <summary>The scene files of the loaded bundles: scene name, its file and the bundle holding it.</summary>
        private static readonly Dictionary<string, KeyValuePair<string, AssetBundle>> bundleScenes = new Dictionary<string, KeyValuePair<string, AssetBundle>>(StringComparer.OrdinalIgnoreCase);

        internal static string loadedLevelName = string.Empty;
        internal static int loadedLevel;

        internal static void SetBuildScenes(string[] names)
        {
            buildScenes.Clear();
            if (names != null)
            {
                buildScenes.AddRange(names);
            }
            if (buildScenes.Count > 0)
            {
                loadedLevelName = buildScenes[0];
                loadedLevel = 0;
            }
        }

        internal static void AddBundleScene(string name, string file, AssetBundle bundle)
        {
            bundleScenes[name] = new KeyValuePair<string, AssetBundle>(file, bundle);
        }

        internal static void RemoveBundleScenes(AssetBundle bundle)
        {
            foreach (string name in new List<string>(bundleScenes.Keys))
            {
                if (ReferenceEquals(bundleScenes[name].Value, bundle))
                {
                    bundleScenes.Remove(name);
                }
            }
        }

        /// <summary>The scene file of a loaded scene bundle, or null.</summary>
        internal static string SceneFile(string name)
        {
            KeyValuePair<string, AssetBundle> entry;
            return name != null && bundleScenes.TryGetValue(name, out entry) ? entry.Key : null;
        }

        internal static bool IsInBuild(string name)
        {
            return IndexOf(name) >= 0;
        }

        internal static bool IsInBuild(int index)
        {
            return index >= 0 && index < buildScenes.Count;
        }

        private static int IndexOf(string name)
        {
            for (int i = 0; i < buildScenes.Count; i++)
            {
                if (string.Equals(buildScenes[i], name, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }

        internal static AsyncOperation Start(string name, bool additive)
        {
            SceneLoadOperation op = new SceneLoadOperation(name, additive, SceneFile(name));
            pending.Add(op);
            return op;
        }

        /// <summary>Activates the loads that are due, in order. Run whenever a load is looked at.</summary>
        internal static void Tick()
        {
            while (pending.Count > 0)
            {
                SceneLoadOperation op = pending[0];
                if (!op.ReadyToActivate)
                {
                    return;
                }
                pending.RemoveAt(0);
                if (!op.additive)
                {
                    Host.DestroySceneObjects();
                    loadedLevelName = op.sceneName;
                    int index = IndexOf(op.sceneName);
                    loadedLevel = index;
                }
                if (op.sceneFile != null)
                {
                    PrefabText.BuildScene(op.sceneFile);
                }
                op.activated = true;
            }
        }
    }

    internal sealed class SceneLoadOperation : AsyncOperation
    {
        internal readonly string sceneName;
        internal readonly bool additive;
        internal readonly string sceneFile;
        internal bool activated;

        internal SceneLoadOperation(string sceneName, bool additive, string sceneFile)
        {
            this.sceneName = sceneName;
            this.additive = additive;
            this.sceneFile = sceneFile;
        }

        internal bool ReadyToActivate
        {
            get { return FramePassed && allowSceneActivation; }
        }

        protected override bool Poll()
        {
            SceneLoading.Tick();
            return activated;
        }

        protected override float PollProgress()
        {
            SceneLoading.Tick();
            if (activated)
            {
                return 1f;
            }
            return FramePassed ? 0.9f : 0f;
        }
    }
}
