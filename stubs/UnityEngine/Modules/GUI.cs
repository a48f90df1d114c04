// Stand-in for the Unity engine (UnityEngine): the immediate-mode GUI; there is no display, so nothing is drawn.
namespace UnityEngine
{
    public static class GUI
    {
        public static void Label(Rect position, string text) { }
    }
}
