// Stand-in for the Unity engine (UnityEngine): LayerMask and the project's layer table.
namespace UnityEngine
{
    public struct LayerMask
    {
        // Unity's built-in layers, then the layers the game names, numbered from 8 in a fixed order.
        private static readonly string[] s_Names = BuildNames();

        private static string[] BuildNames()
        {
            string[] names = new string[32];
            names[0] = "Default";
            names[1] = "TransparentFX";
            names[2] = "Ignore Raycast";
            names[4] = "Water";
            names[5] = "UI";
            string[] game = { "Player", "HidePlayer", "Monster", "Pet", "Summon", "Building", "Walk" };
            for (int i = 0; i < game.Length; i++) names[8 + i] = game[i];
            return names;
        }

        private int m_Mask;

        public int value { get { return m_Mask; } set { m_Mask = value; } }

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
        public static implicit operator LayerMask(int intVal) { LayerMask m; m.m_Mask = intVal; return m; }

        // -1 for a name that is no layer.
        public static int NameToLayer(string layerName)
        {
            if (layerName == null) return -1;
            for (int i = 0; i < s_Names.Length; i++)
                if (s_Names[i] == layerName) return i;
            return -1;
        }

        // "" for a layer with no name.
        public static string LayerToName(int layer)
        {
            if (layer < 0 || layer >= s_Names.Length) return string.Empty;
            return s_Names[layer] ?? string.Empty;
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            if (layerNames == null) return mask;
            foreach (string n in layerNames)
            {
                int layer = NameToLayer(n);
                if (layer != -1) mask |= 1 << layer;
            }
            return mask;
        }
    }
}
