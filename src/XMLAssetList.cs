/*
 * Tracks downloadable assets and their versions, read from an <Assets> root of repeated <Asset>
 * elements. Each public method first builds a private name-to-version dictionary from AssetList,
 * but only on its first call; later the dictionary changes only through AddVersion. TryAddAsset
 * accepts an asset only if its version is strictly higher than the known one, and hands it to
 * AddVersion. AddVersion updates or appends the list entry and the dictionary together. Lookups
 * therefore reflect AssetList as it was at first use, plus every later AddVersion call.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.IO;

[XmlRoot("Assets")]
public class XMLAssetList
{
    public const string KEY = "K_XAL";

    [XmlElement("Asset")]
    public List<MyAsset> AssetList = new List<MyAsset>();

    private Dictionary<string, int> asset_version;

    /// <summary>
    /// A name that has never been seen returns 0. For example, an empty AssetList gives 0 for every
    /// name.
    /// </summary>
    public int GetVersionByName(string sName)
    {
        TrySetVersionName();

        if (asset_version.ContainsKey(sName))
        {
            return asset_version[sName];
        }
        return 0;
    }

    //只添加最大带版本号的
    //如果返回为false不用添加到AssetList
    public bool TryAddAsset(MyAsset asset)
    {
        // Suppose version 3 is stored. An asset with version 3 returns false and changes nothing,
        // while version 4 makes AddVersion set the list entry to 4 and then returns true. On true,
        // AddVersion has already put the asset into AssetList.
        TrySetVersionName();

        if (asset_version.ContainsKey(asset.Name))
        {
            if (asset_version[asset.Name] >= asset.Version)
            {
                return false;

            }
            else
            {
                AddVersion(asset.Name, asset.Version);
            }
        }
        else
        {
            AddVersion(asset.Name, asset.Version);
        }
        return true;
    }

    /// <summary>
    /// If the dictionary already knows the name, the first list entry with that name is updated. If
    /// no such entry exists, a LogError is written when LOG.LogError is set, and a new entry is
    /// appended.
    /// </summary>
    public void AddVersion(string name, int version)
    {
        TrySetVersionName();

        if (asset_version.ContainsKey(name))
        {
            bool isAdd = false;
            for (int i = 0; i < AssetList.Count; i++)
            {
                if (AssetList[i].Name == name)
                {
                    isAdd = true;
                    AssetList[i].Version = version;
                    break;
                }
            }
            if (!isAdd)
            {
                if (LOG.LogError)
                {
                    UnityEngine.Debug.LogError("错误！！！MyAsset：" + name);
                }
                AssetList.Add(new MyAsset(version, name));
            }
        }
        else
        {
            AssetList.Add(new MyAsset(version, name));
        }
        // The dictionary is written last on both paths, so it always holds the version just
        // written to the list.
        asset_version[name] = version;
    }

    /// <summary>
    /// The dictionary is built once, when it is still null. If AssetList repeats a name, the later
    /// entry's version overwrites the earlier one.
    /// </summary>
    void TrySetVersionName()
    {
        if (asset_version == null)
        {
            asset_version = new Dictionary<string, int>();
            for (int t = 0; t < AssetList.Count; t++)
            {
                asset_version[AssetList[t].Name] = AssetList[t].Version;
            }
        }
    }
}

[System.Serializable]
public class MyAsset
{
    [XmlAttribute("Version")]
    public int Version;

    [XmlAttribute("Name")]
    public string Name;

    [XmlAttribute("MD5Code")]
    public string MD5Code;

    /// <summary>
    /// FileBytes is a uint, so a negative FileByte attribute fails to parse.
    /// </summary>
    [XmlAttribute("FileByte")]
    public uint FileBytes;

    [XmlAttribute("MustDown")]
    public byte mustDownMe;

    /// <summary>
    /// The path is the version and the name joined by a slash. For example, version 12 and name
    /// "ui.ab" give "12/ui.ab".
    /// </summary>
    public string Path { get { return Version + "/" + Name; } }

    /// <summary>
    /// This public field has no Xml attribute, so XmlSerializer reads and writes it as a
    /// &lt;localization&gt; child element.
    /// </summary>
    public string localization;

    public MyAsset(int v, string name)
    {
        this.Version = v;
        this.Name = name;
    }

    public MyAsset(int v, string name, uint fSize)
    {
        this.Version = v;
        this.Name = name;
        this.FileBytes = fSize;
    }

    /// <summary>
    /// XmlSerializer needs this parameterless constructor. It chains to version 0 and an empty
    /// name.
    /// </summary>
    public MyAsset() : this(0, string.Empty)
    {

    }
}
