// Stand-in for the Unity engine (UnityEngine): AsyncOperation and the requests built on it (asset, bundle).
namespace UnityEngine
{
    /// <summary>
    /// An operation asked for in one frame and done from the next frame on (progress 1, isDone
    /// true). The work itself (reading files) is done when the operation is made; only the
    /// moment it reports done follows Unity. A coroutine that yields it waits until it is done.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        private readonly int askedInFrame;

        internal AsyncOperation()
        {
            askedInFrame = Time.frameCount;
            allowSceneActivation = true;
        }

        /// <summary>True once a frame has begun after the one the operation was asked in.</summary>
        internal bool FramePassed
        {
            get { return Time.frameCount > askedInFrame; }
        }

        protected virtual bool Poll()
        {
            return FramePassed;
        }

        protected virtual float PollProgress()
        {
            return FramePassed ? 1f : 0f;
        }

        public bool isDone
        {
            get { return Poll(); }
        }

        public float progress
        {
            get { return PollProgress(); }
        }

        public int priority { get; set; }

        /// <summary>Only scene loads wait for it.</summary>
        public bool allowSceneActivation { get; set; }

        internal override bool KeepWaiting
        {
            get { return !isDone; }
        }
    }

    /// <summary>A LoadAssetAsync / LoadAllAssetsAsync request: asset is the first asset, allAssets all of them.</summary>
    public class AssetBundleRequest : AsyncOperation
    {
        private readonly Object[] assets;

        internal AssetBundleRequest(Object[] assets)
        {
            this.assets = assets ?? new Object[0];
        }

        public Object asset
        {
            get { return assets.Length > 0 ? assets[0] : null; }
        }

        public Object[] allAssets
        {
            get { return assets; }
        }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        private readonly AssetBundle bundle;

        internal AssetBundleCreateRequest(AssetBundle bundle)
        {
            this.bundle = bundle;
        }

        public AssetBundle assetBundle
        {
            get { return bundle; }
        }
    }
}
