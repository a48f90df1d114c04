/*
 * Defines rune data: RuneLevelInfo is read from XML attributes, and ResetData turns its
 * PropertyInfo string into proList, which GetFightPower then sums. ProAddtionInfo pairs a property
 * index with a value for XML. MyTotemRuneInfo stores a rune's ID, index, level and exp. On first
 * read it fetches quality, the auto-decompose flag and property types from DataManager using
 * runeIndex. TotemRuneIndex must therefore be set before those getters are first read, because the
 * looked-up results are cached.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
public class RuneLevelInfo
{
    [XmlAttribute("Level")] public int level;
    [XmlAttribute("NextExp")] public int nextExp;
    [XmlAttribute("SwallowExp")] public int SwallowExp;
    [XmlAttribute("PropertyInfo")] public string PropertyInfo;
    /// <summary>
    /// Fills only from "Property" child elements when deserialized. ResetData discards these and
    /// rebuilds the list from PropertyInfo.
    /// </summary>
    [XmlElement("Property")] public List<PropertyBase> proList = new List<PropertyBase>();

    /// <summary>
    /// levelinfo 表现在的战力值
    /// </summary>
    /// <returns></returns>
    public float GetFightPower(int occ)
    {
        // An empty proList yields 0. Otherwise each property's type and value are scored by Helper
        // for the given occ and added up.
        float sumPower = 0;
        for (int i = 0; i < proList.Count; i++)
        {
            sumPower += MySingleton<Helper>.Instance.GetFightPower(occ, proList[i].Type, proList[i].Value, false);
        }
        return sumPower;
    }

    /// <summary>
    /// 重新设置LevelInfo中属性列表信息
    /// </summary>
    public void ResetData()
    {
        //解析Level中本身就有的附加属性列表
        //格式如：4_15;3_33;2_40
        string[] strList = PropertyInfo.Split(new char[1] { ';' });
        // Clearing first keeps repeated ResetData calls from stacking duplicate properties.
        proList.Clear();
        for (int i = 0; i < strList.Length; i++)
        {
            // For "4_15;3_33;2_40" this builds PropertyBase(4,15), PropertyBase(3,33) and
            // PropertyBase(2,40). An empty entry from a trailing ';' has one part and is skipped.
            // A non-numeric part makes int.Parse throw. PropertyInfo must be non-null before this
            // runs.
            string[] tempList = strList[i].Split(new char[1] { '_' });
            if (2 == tempList.Length)
            {
                PropertyBase p = new PropertyBase(int.Parse(tempList[0]), int.Parse(tempList[1]));
                proList.Add(p);
            }
        }
    }
}

[Serializable]
public class ProAddtionInfo
{
    [XmlAttribute("ProIndex")] public int AddProIndex;

    [XmlAttribute("Value")] public float pValue;

    public ProAddtionInfo(int proI, float value)
    {
        this.AddProIndex = proI;
        this.pValue = value;
    }

    /// <summary>
    /// XmlSerializer needs this parameterless constructor to create instances.
    /// </summary>
    public ProAddtionInfo() { }
}


[Serializable]
public class MyTotemRuneInfo
{
    private int mRuneID;
    private int runeIndex;
    private int RuneLevel;
    private int RuneExp;
    private int mRuneType;

    /// <summary>
    /// Each bInit flag records whether its matching lazy getter has already done its DataManager
    /// lookup.
    /// </summary>
    private bool _bAutoDecompose;
    private bool bInitQuality = false;
    private bool bInitAutoDecompose = false;
    
    public int TotemRuneType
    {
        get { return mRuneType; }
        set { mRuneType = value; }
    }

    public bool bAutoDecompose
    {
        get
        {
            if (bInitAutoDecompose == false)
            {
                // The flag is set before the lookup, so later reads return the cached value even
                // if runeIndex changes.
                bInitAutoDecompose = true;
                _bAutoDecompose = UnitySingleton<DataManager>.Instance.GetRuneCanAutoDecomose(runeIndex);
            }
            return _bAutoDecompose;
        }
        set
        {
            _bAutoDecompose = value;
        }
    }

    /// <summary>
    /// 用ID来宣告结构体Rune
    /// 用Index来注册Rune的隐藏属性
    /// </summary>
    public int TotemRuneID
    {
        get { return mRuneID; }
        set { mRuneID = value; }
    }

    public int TotemRuneIndex
    {
        get { return runeIndex; }
        set { runeIndex = value; }
    }


    public int TotemRuneLevel
    {
        get { return RuneLevel; }
        set { RuneLevel = value; }
    }

    public int TotemRuneExp
    {
        get { return RuneExp; }
        set { RuneExp = value; }
    }

    //用以区分该符文是否装备	
    bool isEquip;
    public bool IsEquip
    {
        get { return isEquip; }
        set { isEquip = value; }
    }

    /// <summary>
    /// 符文品质
    /// </summary>
    public int RuneQuality
    {
        get
        {
            if (bInitQuality == false)
            {
                bInitQuality = true;
                // Assigning through the setter stores the result in runeQuality. Until the first
                // read, runeQuality stays 0.
                RuneQuality = UnitySingleton<DataManager>.Instance.GetTotemRuneQualityByIndex(runeIndex);
            }
            return runeQuality;
        }
        set
        {
            runeQuality = value;
        }
    }

    private int runeQuality = 0;


    private List<int> _RuneProID = new List<int>();


    public List<int> RuneProTypeList
    {
        get
        {
            // An empty list counts as "not loaded". A rune whose index maps to no properties
            // queries DataManager again on every read.
            if (_RuneProID.Count == 0)
            {
                // Only each PropertyBase's Type is kept; values are dropped.
                List<PropertyBase> proList = UnitySingleton<DataManager>.Instance.GetTotemRuneProIDByIndex(runeIndex);
                for (int i = 0; i < proList.Count; i++)
                {
                    _RuneProID.Add(proList[i].Type);
                }
            }
            return _RuneProID;
        }
        set
        {
            _RuneProID = value;
        }
    }
}
