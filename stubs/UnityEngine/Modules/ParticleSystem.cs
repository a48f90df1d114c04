// Stand-in for the Unity engine (UnityEngine): ParticleSystem, which keeps its play state and settings and emits nothing.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        [System.NonSerialized] private bool m_Playing;

        public Color startColor { get; set; } = Color.white;
        public bool isPlaying { get { return m_Playing; } }
        // Nothing is emitted.
        public int particleCount { get { return 0; } }

        public void Play() { Play(true); }
        // With withChildren, the particle systems under this one start too.
        public void Play(bool withChildren) { foreach (ParticleSystem ps in Family(withChildren)) ps.m_Playing = true; }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { foreach (ParticleSystem ps in Family(withChildren)) ps.m_Playing = false; }
        public void Clear() { }

        private ParticleSystem[] Family(bool withChildren)
        {
            if (!withChildren || gameObject == null) return new ParticleSystem[] { this };
            return GetComponentsInChildren<ParticleSystem>(true);
        }
    }
}
