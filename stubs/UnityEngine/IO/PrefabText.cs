// Stand-in for the Unity engine (UnityEngine): prefabs and scenes, read from plain text files.
//
// A prefab "<asset>.prefab" (bundle folder or Resources) and a scene "s.<scene>.unity3d/<scene>.scene" are
// plain text, one line per object or component ('#' starts a comment line):  <path> [<Type> [field=value ...]]
// <path>: '/'-separated child names; in a prefab "." is the root, in a scene the first name is a root object.
// <Type>: a component class by name in the loaded assemblies (UnityEngine's by short name); a second line of
// one type sets more fields of the same component; "GameObject" sets the object's tag, layer and active.
// field=value: a public field or settable property, parsed from its type: enum member, int, float, bool,
// string ("quotes" keep blanks), Vector2/Vector3/Color as x,y[,z[,w]], a Material as a blank one of that name; a GameObject
// or component field takes the path of an object below the line's own ("." for itself). Every object is a lenient placeholder.
// A prefab is an asset named after its file (out of the scene, not awake; Instantiate copies and wakes it);
// a scene's roots are built when Application.LoadLevelAsync activates it, then woken root by root.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    internal static class PrefabText
    {
        private sealed class Line
        {
            internal int number;
            internal string path;
            internal string type;
            internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        }

        private static readonly Dictionary<string, Type> componentTypes = new Dictionary<string, Type>();

        /// <summary>The prefab asset a file stands for (or, asked for as a component, that component of it).</summary>
        internal static Object LoadPrefab(string file, string name, Type type)
        {
            if (!AssetFiles.IsArt(type))
            {
                return null;
            }
            GameObject root = GameObject.CreatePlaceholder(name);
            foreach (Line line in Read(file))
            {
                string path = line.path == "." ? string.Empty : (line.path.StartsWith("./", StringComparison.Ordinal) ? line.path.Substring(2) : line.path);
                GameObject target = path.Length == 0 ? root : root.transform.Find(path).gameObject;
                Apply(target, line, file);
            }
            if (type != null && typeof(Component).IsAssignableFrom(type))
            {
                return root.GetComponent(type);
            }
            return root;
        }

        /// <summary>Builds the roots of a scene file into the scene, then wakes them in order.</summary>
        internal static void BuildScene(string file)
        {
            List<GameObject> roots = new List<GameObject>();
            foreach (Line line in Read(file))
            {
                string path = line.path.Trim('/');
                int slash = path.IndexOf('/');
                string first = slash < 0 ? path : path.Substring(0, slash);
                if (first.Length == 0 || first == ".")
                {
                    Debug.LogError(Where(file, line) + "a scene line starts with the name of a root object");
                    continue;
                }
                GameObject root = roots.Find(r => r.name == first);
                if (root is null)
                {
                    root = GameObject.CreatePlaceholder(first);
                    roots.Add(root);
                }
                GameObject target = slash < 0 ? root : root.transform.Find(path.Substring(slash + 1)).gameObject;
                Apply(target, line, file);
            }
            foreach (GameObject root in roots)
            {
                root.m_IsAsset = false;
                Host.AddRoot(root);
                root.PropagateLive();
            }
        }

        private static List<Line> Read(string file)
        {
            List<Line> lines = new List<Line>();
            string[] raw = File.ReadAllLines(file);
            for (int i = 0; i < raw.Length; i++)
            {
                string text = raw[i].Trim();
                if (text.Length == 0 || text[0] == '#')
                {
                    continue;
                }
                List<string> words = Split(text);
                Line line = new Line { number = i + 1, path = words[0] };
                if (words.Count > 1)
                {
                    line.type = words[1];
                }
                for (int w = 2; w < words.Count; w++)
                {
                    int eq = words[w].IndexOf('=');
                    if (eq <= 0)
                    {
                        Debug.LogError(Where(file, line) + "expected field=value, found " + words[w]);
                        continue;
                    }
                    line.fields.Add(new KeyValuePair<string, string>(words[w].Substring(0, eq), words[w].Substring(eq + 1)));
                }
                lines.Add(line);
            }
            return lines;
        }

        /// <summary>Words separated by blanks; a double-quoted part keeps its blanks (the quotes are dropped).</summary>
        private static List<string> Split(string text)
        {
            List<string> words = new List<string>();
            StringBuilder word = new StringBuilder();
            bool quoted = false, any = false;
            foreach (char c in text)
            {
                if (c == '"')
                {
                    quoted = !quoted;
                    any = true;
                }
                else if (!quoted && char.IsWhiteSpace(c))
                {
                    if (any)
                    {
                        words.Add(word.ToString());
                    }
                    word.Clear();
                    any = false;
                }
                else
                {
                    word.Append(c);
                    any = true;
                }
            }
            if (any)
            {
                words.Add(word.ToString());
            }
            return words;
        }

        private static string Where(string file, Line line)
        {
            return Path.GetFileName(Path.GetDirectoryName(file)) + "/" + Path.GetFileName(file) + ":" + line.number + ": ";
        }

        private static void Apply(GameObject go, Line line, string file)
        {
            if (line.type == null)
            {
                return;
            }
            if (line.type == "GameObject")
            {
                foreach (KeyValuePair<string, string> f in line.fields)
                {
                    try
                    {
                        switch (f.Key)
                        {
                            case "tag": go.tag = f.Value; break;
                            case "layer": go.layer = (int)Parse(f.Value, typeof(int)); break;
                            case "active": go.SetActive((bool)Parse(f.Value, typeof(bool))); break;
                            default: throw new MissingMemberException("no setting " + f.Key + " (tag, layer, active)");
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.LogError(Where(file, line) + "GameObject." + f.Key + "=" + f.Value + ": " + e.Message);
                    }
                }
                return;
            }
            Type type = ComponentType(line.type);
            if (type == null)
            {
                Debug.LogError(Where(file, line) + "no component class " + line.type);
                return;
            }
            Component c = null;
            foreach (Component existing in go.m_Components)
            {
                if (existing.GetType() == type)
                {
                    c = existing;
                    break;
                }
            }
            c = c ?? go.AddComponent(type);
            if (c is null)
            {
                return;
            }
            foreach (KeyValuePair<string, string> f in line.fields)
            {
                try
                {
                    SetMember(c, f.Key, f.Value);
                }
                catch (Exception e)
                {
                    Debug.LogError(Where(file, line) + line.type + "." + f.Key + "=" + f.Value + ": " + e.Message);
                }
            }
        }

        private static void SetMember(Component c, string member, string value)
        {
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance;
            Type type = c.GetType();
            FieldInfo field = type.GetField(member, flags) ?? type.GetField(member, flags | BindingFlags.IgnoreCase);
            if (field != null && !field.IsInitOnly && (field.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(field.FieldType)))
            {
                // A reference: the path of the object below the line's own ("." for itself), as the editor's wiring would give.
                GameObject target = value == "." ? c.gameObject : c.transform.Find(value).gameObject;
                field.SetValue(c, field.FieldType == typeof(GameObject) ? target : target.GetComponent(field.FieldType));
                return;
            }
            if (field != null && !field.IsInitOnly)
            {
                field.SetValue(c, Parse(value, field.FieldType));
                return;
            }
            PropertyInfo prop = type.GetProperty(member, flags) ?? type.GetProperty(member, flags | BindingFlags.IgnoreCase);
            if (prop != null && prop.CanWrite && prop.GetIndexParameters().Length == 0)
            {
                prop.SetValue(c, Parse(value, prop.PropertyType));
                return;
            }
            throw new MissingMemberException("no public field or settable property " + member + " on " + type.Name);
        }

        private static object Parse(string text, Type type)
        {
            if (type == typeof(string))
            {
                return text;
            }
            if (type == typeof(bool))
            {
                return text == "1" || (text != "0" && bool.Parse(text));
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, text, true);
            }
            if (type == typeof(Material))
            {
                return new Material((Shader)null) { name = text };
            }
            if (type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Vector4) || type == typeof(Color))
            {
                string[] parts = text.Split(',');
                float[] v = new float[4];
                if (parts.Length < 2 || parts.Length > 4)
                {
                    throw new FormatException("expected 2 to 4 numbers separated by ',', found " + text);
                }
                for (int i = 0; i < parts.Length; i++)
                {
                    v[i] = float.Parse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture);
                }
                if (type == typeof(Vector2))
                {
                    return new Vector2(v[0], v[1]);
                }
                if (type == typeof(Vector3))
                {
                    return new Vector3(v[0], v[1], v[2]);
                }
                if (type == typeof(Vector4))
                {
                    return new Vector4(v[0], v[1], v[2], v[3]);
                }
                return parts.Length == 4 ? new Color(v[0], v[1], v[2], v[3]) : new Color(v[0], v[1], v[2]);
            }
            if (type.IsPrimitive || type == typeof(decimal))
            {
                return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            }
            throw new NotSupportedException("a value of type " + type.Name + " cannot be written in a prefab line");
        }

        /// <summary>The loaded assemblies and those they reference (an assembly such as NGUI loads only when first used).</summary>
        private static Assembly[] LoadedAndReferenced()
        {
            var all = new List<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
            var names = new HashSet<string>(all.Select(a => a.GetName().Name));
            for (int i = 0; i < all.Count; i++)
            {
                if (all[i].IsDynamic)
                {
                    continue;
                }
                foreach (AssemblyName reference in all[i].GetReferencedAssemblies())
                {
                    if (names.Add(reference.Name))
                    {
                        try { all.Add(Assembly.Load(reference)); } catch (Exception) { }
                    }
                }
            }
            return all.ToArray();
        }

        /// <summary>A component class by name: full name in any loaded assembly, then UnityEngine.name, then any namespace.</summary>
        private static Type ComponentType(string name)
        {
            lock (componentTypes)
            {
                Type found;
                if (componentTypes.TryGetValue(name, out found))
                {
                    return found;
                }
                Assembly[] assemblies = LoadedAndReferenced();
                foreach (string candidate in new[] { name, "UnityEngine." + name })
                {
                    foreach (Assembly asm in assemblies)
                    {
                        Type t = asm.IsDynamic ? null : asm.GetType(candidate, false);
                        if (t != null && IsComponentClass(t))
                        {
                            componentTypes[name] = t;
                            return t;
                        }
                    }
                }
                foreach (Assembly asm in assemblies)
                {
                    foreach (Type t in TypesOf(asm))
                    {
                        if (t.Name == name && IsComponentClass(t))
                        {
                            componentTypes[name] = t;
                            return t;
                        }
                    }
                }
                return null;
            }
        }

        /// <summary>The classes of an assembly that could be loaded (none of a dynamic one).</summary>
        internal static IEnumerable<Type> TypesOf(Assembly asm)
        {
            if (asm.IsDynamic)
            {
                return Type.EmptyTypes;
            }
            try
            {
                return asm.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }

        private static bool IsComponentClass(Type t)
        {
            return typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters;
        }
    }
}
