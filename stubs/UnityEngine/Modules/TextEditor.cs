// Stand-in for the Unity engine (UnityEngine): TextEditor's copy and paste, over a clipboard kept in the process.
namespace UnityEngine
{
    public class TextEditor
    {
        static string clipboard = string.Empty;

        public string text = string.Empty;
        /// <summary>There is no GUI to focus on this host.</summary>
        public void OnFocus() { }

        public void Copy() { clipboard = text ?? string.Empty; }

        public void Paste() { text += clipboard; }
    }
}
