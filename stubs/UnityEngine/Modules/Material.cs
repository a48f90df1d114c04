// Stand-in for the Unity engine (UnityEngine): Material and Shader, kept as named property values (nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();
        private static readonly Dictionary<string, int> s_PropertyIds = new Dictionary<string, int>();

        private Shader(string shaderName) { name = shaderName; }

        // One Shader object per name, made on first use: no shader source exists here to refuse a name.
        public static Shader Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            Shader s;
            if (!s_Shaders.TryGetValue(name, out s) || s == null)
            {
                s = new Shader(name);
                s_Shaders[name] = s;
            }
            return s;
        }

        // Geometry (2000), or Transparent (3000) for a shader named as transparent.
        public int renderQueue
        {
            get { return name != null && name.IndexOf("Transparent", System.StringComparison.OrdinalIgnoreCase) >= 0 ? 3000 : 2000; }
        }

        // A stable id per property name, counted from 1 in the order first asked.
        public static int PropertyToID(string name)
        {
            int id;
            if (!s_PropertyIds.TryGetValue(name, out id))
            {
                id = s_PropertyIds.Count + 1;
                s_PropertyIds[name] = id;
            }
            return id;
        }
    }

    public class Material : Object
    {
        private Dictionary<string, object> m_ValuesStore = new Dictionary<string, object>();
        private HashSet<string> m_KeywordsStore = new HashSet<string>();
        private int m_RenderQueue = -1;
        // Instantiate copies a material member by member: the copy takes its own tables on first use.
        private object m_StoreOwner;

        private Dictionary<string, object> m_Values { get { Own(); return m_ValuesStore; } }
        private HashSet<string> m_Keywords { get { Own(); return m_KeywordsStore; } }

        private void Own()
        {
            if (ReferenceEquals(m_StoreOwner, this)) return;
            m_ValuesStore = new Dictionary<string, object>(m_ValuesStore);
            m_KeywordsStore = new HashSet<string>(m_KeywordsStore);
            m_StoreOwner = this;
        }

        private Material() : this((Shader)null) { }
        public Material(Shader shader) { m_StoreOwner = this; this.shader = shader; name = string.Empty; }

        // A copy of the source's shader, values, keywords and queue.
        public Material(Material source)
        {
            m_StoreOwner = this;
            name = source.name;
            CopyPropertiesFromMaterial(source);
        }

        public Shader shader { get; set; }

        // -1 (the default) means the shader's own queue.
        public int renderQueue
        {
            get { return m_RenderQueue >= 0 ? m_RenderQueue : (shader != null ? shader.renderQueue : 2000); }
            set { m_RenderQueue = value; }
        }

        public void CopyPropertiesFromMaterial(Material mat)
        {
            shader = mat.shader;
            m_RenderQueue = mat.m_RenderQueue;
            m_Values.Clear();
            foreach (KeyValuePair<string, object> kv in mat.m_Values) m_Values[kv.Key] = kv.Value;
            m_Keywords.Clear();
            m_Keywords.UnionWith(mat.m_Keywords);
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        /// <summary>
        /// This is true only after a value has been set under that name, because no shader here
        /// declares any properties. Unity answers from the properties the shader declares, so a
        /// property the shader has but nobody has set still gives true there.
        /// </summary>
        public bool HasProperty(string name) { return m_Values.ContainsKey(name); }

        public void SetFloat(string name, float value) { m_Values[name] = value; }
        public float GetFloat(string name) { object v; return m_Values.TryGetValue(name, out v) && v is float f ? f : 0f; }
        public void SetInt(string name, int value) { m_Values[name] = (float)value; }
        public int GetInt(string name) { return (int)GetFloat(name); }
        public void SetColor(string name, Color value) { m_Values[name] = value; }
        public Color GetColor(string name) { object v; return m_Values.TryGetValue(name, out v) && v is Color c ? c : new Color(0f, 0f, 0f, 0f); }
        public void SetVector(string name, Vector4 value) { m_Values[name] = value; }
        public Vector4 GetVector(string name) { object v; return m_Values.TryGetValue(name, out v) && v is Vector4 c ? c : Vector4.zero; }
        public void SetTexture(string name, Texture value) { m_Values[name] = value; }
        public Texture GetTexture(string name) { object v; return m_Values.TryGetValue(name, out v) ? v as Texture : null; }
        public void SetTextureOffset(string name, Vector2 value) { m_Values[name + "_ST.offset"] = value; }
        public Vector2 GetTextureOffset(string name) { object v; return m_Values.TryGetValue(name + "_ST.offset", out v) && v is Vector2 o ? o : Vector2.zero; }

        public void EnableKeyword(string keyword) { m_Keywords.Add(keyword); }
        public void DisableKeyword(string keyword) { m_Keywords.Remove(keyword); }
        public bool IsKeywordEnabled(string keyword) { return m_Keywords.Contains(keyword); }
        public string[] shaderKeywords
        {
            get { string[] k = new string[m_Keywords.Count]; m_Keywords.CopyTo(k); return k; }
            set { m_Keywords.Clear(); if (value != null) m_Keywords.UnionWith(value); }
        }
    }
}
