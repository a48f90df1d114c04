using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// XML (de)serialisation of the config and saved-setting classes with XmlSerializer. Files and
/// byte arrays are read through MyFile, which decrypts them first when des is true.
/// </summary>
public class MyXML
{
    /// <summary>
    /// Reads the file (or URL) at path; null when it is missing or does not parse.
    /// </summary>
    public static T LoadXml<T>(string path, bool des)
    {
        using (StreamReader reader = MyFile.LoadFile(path, des))
        {
            return Deserialize<T>(reader, path);
        }
    }

    public static T LoadXml<T>(byte[] bytes, bool des)
    {
        return LoadXml<T>(bytes, des, typeof(T).Name);
    }

    /// <summary>
    /// name only labels the error log.
    /// </summary>
    public static T LoadXml<T>(byte[] bytes, bool des, string name)
    {
        if (bytes == null)
        {
            return default(T);
        }
        using (StreamReader reader = MyFile.LoadFile(bytes, des))
        {
            return Deserialize<T>(reader, name);
        }
    }

    /// <summary>
    /// Parses XML text, as written by GetData; null for empty or bad text.
    /// </summary>
    public static T LoadData<T>(string xml)
    {
        if (string.IsNullOrEmpty(xml))
        {
            return default(T);
        }
        using (StringReader reader = new StringReader(xml))
        {
            return Deserialize<T>(reader, typeof(T).Name);
        }
    }

    /// <summary>
    /// The object as XML text.
    /// </summary>
    public static string GetData<T>(T t)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(T));
        using (StringWriter writer = new StringWriter())
        {
            serializer.Serialize(writer, t);
            return writer.ToString();
        }
    }

    static T Deserialize<T>(TextReader reader, string name)
    {
        if (reader == null)
        {
            return default(T);
        }
        try
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            return (T)serializer.Deserialize(reader);
        }
        catch (Exception e)
        {
            if (LOG.LogError)
            {
                Debug.LogError("MyXML " + name + " : " + e.Message);
            }
            return default(T);
        }
    }
}
