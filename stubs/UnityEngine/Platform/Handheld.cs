// Stand-in for the Unity engine (UnityEngine): Handheld, the phone's full-screen movie player (none on this host).
namespace UnityEngine
{
    public enum FullScreenMovieControlMode
    {
        CancelOnInput,
    }

    public static class Handheld
    {
        /// <summary>No movie player here: nothing plays, and false says so.</summary>
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            Debug.Log("[Handheld] no movie player on this host: " + path);
            return false;
        }
    }
}
