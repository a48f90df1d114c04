// Stand-in for the Unity engine (UnityEngine): turning a file on disk into an asset (config table, TextAsset, placeholder).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;

namespace UnityEngine
{
    /// <summary>
    /// What a file stands for, shared by AssetBundle and Resources:
    /// - <c>.xml</c>: a config table, i.e. a ScriptableObject class with Xml attributes, read with
    ///   XmlSerializer through the class's own [XmlRoot]/[XmlElement]/[XmlAttribute] mapping (its
    ///   get-only properties left out: Unity keeps a table's fields only). The
    ///   class is the one named by a <c>&lt;?unity-class ClassName?&gt;</c> processing
    ///   instruction before the root element; otherwise the class asked for, when it is a
    ///   ScriptableObject class reading that root element; otherwise the only ScriptableObject
    ///   class whose XmlRoot (or class name) is the root element's name; otherwise, among those,
    ///   the class named like the asset (any case). Asked for as a TextAsset, or when no class
    ///   fits, the file is a TextAsset; asked for as another type, it is null.
    /// - <c>.txt .bytes .json .csv .htm .html .yaml .fnt</c>: a TextAsset.
    /// - <c>.prefab</c>: a prefab, one line per component ("&lt;path&gt; &lt;ComponentType&gt;
    ///   [field=value ...]", path "." for the root): a placeholder GameObject named after the asset
    ///   that carries those components. <c>.scene</c>: a scene of a scene bundle, not an asset
    ///   (Application.LoadLevelAsync builds it). Both formats: see PrefabText.
    /// - anything else: art, which is not written: a blank placeholder GameObject named after
    ///   the asset (or, asked for as a component, that component of the placeholder).
    /// The asset's name is the file name without its extension.
    /// </summary>
    internal static class AssetFiles
    {
        private static readonly string[] TextExtensions = { ".txt", ".bytes", ".json", ".csv", ".htm", ".html", ".yaml", ".fnt" };
        private static readonly Dictionary<Type, XmlSerializer> serializers = new Dictionary<Type, XmlSerializer>();
        private static List<Type> tableClasses;

        /// <summary>The files in a folder whose name without extension is the asset's (any case).</summary>
        internal static string Find(string folder, string assetName)
        {
            if (folder == null || string.IsNullOrEmpty(assetName) || !Directory.Exists(folder))
            {
                return null;
            }
            string exact = null;
            string other = null;
            foreach (string file in Directory.EnumerateFiles(folder))
            {
                string stem = Path.GetFileNameWithoutExtension(file);
                if (stem == assetName)
                {
                    exact = exact ?? file;
                }
                else if (string.Equals(stem, assetName, StringComparison.OrdinalIgnoreCase))
                {
                    other = other ?? file;
                }
            }
            return exact ?? other;
        }

        /// <summary>A relative path (folders and a name without extension) under root, each part matched in any case.</summary>
        internal static string FindPath(string root, string relative)
        {
            string folder = root;
            string[] parts = relative.Replace('\\', '/').Trim('/').Split('/');
            for (int i = 0; i < parts.Length - 1; i++)
            {
                folder = FindFolder(folder, parts[i]);
                if (folder == null)
                {
                    return null;
                }
            }
            return Find(folder, parts[parts.Length - 1]);
        }

        private static string FindFolder(string parent, string name)
        {
            if (!Directory.Exists(parent))
            {
                return null;
            }
            string exact = Path.Combine(parent, name);
            if (Directory.Exists(exact))
            {
                return exact;
            }
            foreach (string dir in Directory.EnumerateDirectories(parent))
            {
                if (string.Equals(Path.GetFileName(dir), name, StringComparison.OrdinalIgnoreCase))
                {
                    return dir;
                }
            }
            return null;
        }

        /// <summary>True when a GameObject (or one of its components) is an answer to a request of this type.</summary>
        internal static bool IsArt(Type type)
        {
            return type == null || type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
        }

        /// <summary>A blank placeholder for art that is not on disk, or null when the type asked for is not art.</summary>
        internal static Object Placeholder(string name, Type type)
        {
            if (!IsArt(type))
            {
                return null;
            }
            GameObject go = GameObject.CreatePlaceholder(name);
            if (type != null && typeof(Component).IsAssignableFrom(type))
            {
                return go.GetComponent(type);
            }
            return go;
        }

        /// <summary>The asset a file stands for, or null when it is not of the type asked for.</summary>
        internal static Object Load(string file, Type type)
        {
            string name = Path.GetFileNameWithoutExtension(file);
            string ext = Path.GetExtension(file).ToLowerInvariant();
            if (ext == ".xml")
            {
                return LoadXml(file, name, type);
            }
            if (Array.IndexOf(TextExtensions, ext) >= 0)
            {
                return WantsText(type) ? new TextAsset(name, File.ReadAllBytes(file)) : null;
            }
            if (ext == ".prefab")
            {
                return PrefabText.LoadPrefab(file, name, type);
            }
            if (ext == ".scene")
            {
                return null;
            }
            return Placeholder(name, type);
        }

        private static bool WantsText(Type type)
        {
            return type == null || type == typeof(Object) || type == typeof(TextAsset);
        }

        private static Object LoadXml(string file, string name, Type type)
        {
            byte[] bytes = File.ReadAllBytes(file);
            if (type == typeof(TextAsset))
            {
                return new TextAsset(name, bytes);
            }
            Type cls = TableClass(type, bytes, name);
            if (cls == null)
            {
                return WantsText(type) ? new TextAsset(name, bytes) : null;
            }
            if (type != null && !type.IsAssignableFrom(cls))
            {
                return null;
            }
            Object table = ReadTable(cls, bytes, file);
            if (table != null)
            {
                table.name = name;
            }
            return table;
        }

        private static Type TableClass(Type asked, byte[] bytes, string assetName)
        {
            string hint = null;
            string root = null;
            try
            {
                using (XmlReader reader = XmlReader.Create(new MemoryStream(bytes), new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore }))
                {
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.ProcessingInstruction && reader.Name == "unity-class")
                        {
                            hint = reader.Value.Trim();
                        }
                        else if (reader.NodeType == XmlNodeType.Element)
                        {
                            root = reader.LocalName;
                            break;
                        }
                    }
                }
            }
            catch (XmlException e)
            {
                Debug.LogError("asset " + assetName + ": not well-formed XML: " + e.Message);
                return null;
            }
            List<Type> classes = TableClasses();
            if (!string.IsNullOrEmpty(hint))
            {
                foreach (Type t in classes)
                {
                    if (t.Name == hint || t.FullName == hint)
                    {
                        return t;
                    }
                }
                Debug.LogError("asset " + assetName + ": no ScriptableObject class " + hint);
                return null;
            }
            if (asked != null && typeof(ScriptableObject).IsAssignableFrom(asked) && !asked.IsAbstract && RootElement(asked) == root)
            {
                return asked;
            }
            Type byRoot = null;
            int rootMatches = 0;
            Type byName = null;
            foreach (Type t in classes)
            {
                if (RootElement(t) != root)
                {
                    continue;
                }
                byRoot = t;
                rootMatches++;
                if (string.Equals(t.Name, assetName, StringComparison.OrdinalIgnoreCase))
                {
                    byName = t;
                }
            }
            return rootMatches == 1 ? byRoot : byName;
        }

        /// <summary>The root element a class reads: its [XmlRoot] name, else its own name.</summary>
        private static string RootElement(Type cls)
        {
            XmlRootAttribute xr = cls.GetCustomAttribute<XmlRootAttribute>();
            return xr != null && !string.IsNullOrEmpty(xr.ElementName) ? xr.ElementName : cls.Name;
        }

        /// <summary>The concrete ScriptableObject classes of the loaded assemblies.</summary>
        private static List<Type> TableClasses()
        {
            if (tableClasses != null)
            {
                return tableClasses;
            }
            List<Type> found = new List<Type>();
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                foreach (Type t in PrefabText.TypesOf(asm))
                {
                    if (!t.IsAbstract && !t.ContainsGenericParameters && t.IsPublic && typeof(ScriptableObject).IsAssignableFrom(t))
                    {
                        found.Add(t);
                    }
                }
            }
            tableClasses = found;
            return found;
        }

        /// <summary>Reads a config table with XmlSerializer; the engine's own members (name...) are left out of the mapping.</summary>
        internal static Object ReadTable(Type cls, byte[] bytes, string file)
        {
            try
            {
                XmlSerializer serializer = SerializerFor(cls);
                using (XmlReader reader = XmlReader.Create(new MemoryStream(bytes), new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore }))
                {
                    return (Object)serializer.Deserialize(reader);
                }
            }
            catch (Exception e)
            {
                Exception inner = e;
                string message = e.Message;
                while (inner.InnerException != null)
                {
                    inner = inner.InnerException;
                    message += " " + inner.Message;
                }
                Debug.LogError("config table " + file + " as " + cls.Name + ": " + message);
                return null;
            }
        }

        /// <summary>
        /// Unity keeps a table's fields, never its properties: a get-only property of the table's classes
        /// (XmlSerializer would read a get-only list property while it makes the object) is left out.
        /// </summary>
        private static void IgnoreReadOnly(Type t, XmlAttributeOverrides overrides, HashSet<Type> seen)
        {
            if (t.IsGenericType)
            {
                foreach (Type a in t.GetGenericArguments())
                {
                    IgnoreReadOnly(a, overrides, seen);
                }
                return;
            }
            if (t.IsArray)
            {
                IgnoreReadOnly(t.GetElementType(), overrides, seen);
                return;
            }
            if (!t.IsClass || t.Assembly == typeof(object).Assembly || t.Assembly == typeof(Object).Assembly || !seen.Add(t))
            {
                return;
            }
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            foreach (PropertyInfo p in t.GetProperties(flags))
            {
                if (p.GetSetMethod() == null)
                {
                    overrides.Add(t, p.Name, new XmlAttributes { XmlIgnore = true });
                }
            }
            foreach (FieldInfo f in t.GetFields(flags))
            {
                IgnoreReadOnly(f.FieldType, overrides, seen);
            }
            if (t.BaseType != null)
            {
                IgnoreReadOnly(t.BaseType, overrides, seen);
            }
        }

        private static XmlSerializer SerializerFor(Type cls)
        {
            lock (serializers)
            {
                XmlSerializer serializer;
                if (serializers.TryGetValue(cls, out serializer))
                {
                    return serializer;
                }
                XmlAttributeOverrides overrides = new XmlAttributeOverrides();
                Assembly engine = typeof(Object).Assembly;
                for (Type t = cls.BaseType; t != null && t.Assembly == engine; t = t.BaseType)
                {
                    const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
                    foreach (MemberInfo m in t.GetProperties(flags))
                    {
                        overrides.Add(t, m.Name, new XmlAttributes { XmlIgnore = true });
                    }
                    foreach (MemberInfo m in t.GetFields(flags))
                    {
                        overrides.Add(t, m.Name, new XmlAttributes { XmlIgnore = true });
                    }
                }
                IgnoreReadOnly(cls, overrides, new HashSet<Type>());
                serializer = new XmlSerializer(cls, overrides);
                serializers[cls] = serializer;
                return serializer;
            }
        }
    }
}
