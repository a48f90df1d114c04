// Stand-in for the Unity engine (UnityEngine): Font, a named font asset (no glyphs are drawn).
namespace UnityEngine
{
    public class Font : Object
    {
        public Font() { name = string.Empty; }
        public Font(string name) { this.name = name; }
    }
}
