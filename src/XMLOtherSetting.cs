/*
 * Miscellaneous global settings deserialized from an OtherSetting root into a ScriptableObject.
 * They include chat limits and cooldown, discount type, statue placement and per-statue actions,
 * auto-use HP and MP goods, loading backgrounds, light-mapped map ids and collectables. Repeated
 * elements become lists and single nested elements become pre-created objects. SpecialString1
 * keeps four underscore-separated number strings and parses each into a cached int list on first
 * access.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;

[XmlRoot("OtherSetting")]
[System.Serializable]
public class XMLOtherSetting : ScriptableObject
{
    /// <summary>
    /// 聊天需要的vip等级
    /// </summary>
    [XmlAttribute("ChatLevelLimit")]
    public int ChatLevelLimit = 0;

    /// <summary>
    /// 私聊需要的vip等级
    /// </summary>
    [XmlAttribute("ChatLevelLimitPrivate")]
    public int ChatLevelLimitPrivate = 0;

    /// <summary>
    /// 聊天cd
    /// </summary>
    [XmlAttribute("ChatTimeLimit")]
    public int ChatTimeLimit = 0;

    /// <summary>
    /// 私聊需要的vip等级
    /// </summary>
    [XmlAttribute("ChatVipLimit")]
    public int ChatVipLimit = 0;

    /// <summary>
    /// 低级折扣方式
    /// </summary>
    [XmlAttribute("DiscountedType")]
    public byte DiscountedType = 0;

    /// <summary>
    /// 红包最高限制
    /// </summary>
    [XmlAttribute("MaxHongBao")]
    public int MaxHongBao = 0;

    /// <summary>
    /// 该等级将禁初始化战灵状态
    /// </summary>
    [XmlAttribute("LevelFunNoBuyLv")]
    public int LevelFunNoBuyLv = 0;

    /// <summary>
    /// PKLevel
    /// </summary>
    [XmlAttribute("PKLevel")]
    public uint PKLevel = 0;

    /// <summary>
    /// LoginBG
    /// </summary>
    [XmlAttribute("LoginBG")]
    public int LoginBG = 0;

    [XmlAttribute("DrawingIndex")]
    public int DrawingIndex = 0;

    [XmlAttribute("DropGoldName")]
    public string DropGoldName;

    [XmlAttribute("WelcomeScriptID")]
    public int WelcomeScriptID = 0;

    [XmlAttribute("ExpRune")]
    public int ExpRune = 0;

    [XmlAttribute("BindRewardIndex")]
    public int BindRewardIndex = 0;

    [XmlAttribute("BindRewardNum")]
    public int BindRewardNum = 0;

    /// <summary>
    /// The initializers 600 here and 4 on AutoChangeDis stay in effect when the attribute is
    /// missing, because the serializer only overwrites fields it finds.
    /// </summary>
    [XmlAttribute("AutoClearAssetTime")]
    public int AutoClearAssetTime = 600;

    [XmlAttribute("AutoChangeDis")]
    public float AutoChangeDis = 4;

    [XmlAttribute("DianJinMapID")]
    public int DianJinMapID = 0;

    [XmlAttribute("BuQianCost")]
    public int BuQianCost = 0;

    /// <summary>
    /// Repeated LightMap and LoadingBG elements each become one list entry; the lists are empty
    /// when the elements are absent.
    /// </summary>
    [XmlElement("LightMap")]
    public List<MapLight> LightMaps = new List<MapLight>();

    [XmlElement("LoadingBG")]
    public List<LoadingBG> LoadingBG = new List<LoadingBG>();

    /// <summary>
    /// The single nested objects are created up front, so skillGuide, chatSpeaker, statuePos and
    /// specialString1 are non-null even when their element is missing, with all numeric fields at
    /// 0.
    /// </summary>
    [XmlElement("SkillGuide")]
    public SkillGuide skillGuide = new SkillGuide();

    /// <summary>
    /// 聊天传声筒
    /// </summary>
    [XmlElement("ChatSpeaker")]
    public ChatSpeaker chatSpeaker = new ChatSpeaker();

    /// <summary>
    /// 雕像所处位置
    /// </summary>
    [XmlElement("StatuePos")]
    public StatuePos statuePos = new StatuePos();

    [XmlElement("Statue")]
    public List<StatueSetting> _StatueInfo = new List<StatueSetting>();

    /// <summary>
    /// AutoHP and AutoMP elements share the AutoGoods type and differ only by which list they fill.
    /// </summary>
    [XmlElement("AutoHP")]
    public List<AutoGoods> AutoHPList = new List<AutoGoods>();

    [XmlElement("AutoMP")]
    public List<AutoGoods> AutoMPList = new List<AutoGoods>();

    [XmlElement("SpecialString1")]
    public SpecialString1 specialString1 = new SpecialString1();

    [XmlElement("collectActive")]
    public List<CollectActiveList> collectActiveList = new List<CollectActiveList>();
}

[System.Serializable]
public class MapLight
{
    /**
*索引ID
*/
    [XmlAttribute("mapid")]
    public int mapid = 0;
}

[System.Serializable]
public class LoadingBG
{
    /**
*文件夹名字
*/
    [XmlAttribute("BgName")]
    public string BgName;

}

[System.Serializable]
public class ChatSpeaker
{
    /// <summary>
    /// 等级限制
    /// </summary>
    [XmlAttribute("LevelLimit")]
    public int LevelLimit = 0;

    /// <summary>
    /// 物品索引
    /// </summary>
    [XmlAttribute("GoodIndex")]
    public int GoodIndex = 0;

    /// <summary>
    /// 物品名字
    /// </summary>
    [XmlAttribute("GoodName")]
    public string GoodName;

    /// <summary>
    /// 展示时间
    /// </summary>
    [XmlAttribute("ShowTime")]
    public int ShowTime = 0;

    /// <summary>
    /// 传声筒小喇叭
    /// </summary>
    [XmlAttribute("Icon")]
    public string Icon;
}

[System.Serializable]
public class SkillGuide
{
    [XmlAttribute("MinLv")]
    public int MinLv = 0;

    [XmlAttribute("MaxLv")]
    public int MaxLv = 0;

    [XmlAttribute("Time")]
    public float Time = 0;

    [XmlAttribute("LimitMP")]
    public int LimitMP = 0;
}

[System.Serializable]
public class StatuePos
{
    /// <summary>
    /// 雕像的X坐标
    /// </summary>
    [XmlAttribute("x")]
    public float x = 0;

    /// <summary>
    /// 雕像的Y坐标
    /// </summary>
    [XmlAttribute("y")]
    public float y = 0;

    /// <summary>
    /// 雕像的Z坐标
    /// </summary>
    [XmlAttribute("z")]
    public float z = 0;

    /// <summary>
    /// 雕像的缩放比例
    /// </summary>
    [XmlAttribute("scale")]
    public float scale = 0;

}

[System.Serializable]
public class StatueSetting
{
    /// <summary>
    /// 职业
    /// </summary>
    [XmlAttribute("Occupation")]
    public int _Occupation = 0;

    /// <summary>
    /// 行为
    /// </summary>
    [XmlAttribute("Action")]
    public int _Action = 0;

    /// <summary>
    /// 播放一次行为的时间
    /// </summary>
    [XmlAttribute("Time")]
    public float _Time = 0;
    /// <summary>
    /// 角度
    /// </summary>
    [XmlAttribute("Rotation")]
    public int _Rotation;
}

/// <summary>
/// Each entry pairs a goods index and cost with a level and a shop reference given as ShopID plus a
/// byte ShopIDX.
/// </summary>
[System.Serializable]
public class AutoGoods
{
    /// <summary>
    /// 药品名称
    /// </summary>
    [XmlAttribute("GoodsName")]
    public string GoodsName;

    /// <summary>
    /// 药品索引
    /// </summary>
    [XmlAttribute("GoodsIndex")]
    public uint GoodsIndex = 0;

    /// <summary>
    /// 药品价格
    /// </summary>
    [XmlAttribute("Cost")]
    public int Cost = 0;

    [XmlAttribute("GoodsLevel")]
    public int GoodsLevel = 0;

    [XmlAttribute("ShopID")]
    public int ShopID = 0;
    [XmlAttribute("ShopIDX")]
    public byte ShopIDX = 0;
}

[System.Serializable]
public class CollectActiveList
{
    /// <summary>
    /// 药品名称
    /// </summary>
    [XmlAttribute("GoodsName")]
    public string GoodsName;

    /// <summary>
    /// 药品索引
    /// </summary>
    [XmlAttribute("GoodsIndex")]
    public uint GoodsIndex = 0;

}

/// <summary>
/// The raw strings hold underscore-separated integers; the typed lists below are derived from them
/// rather than serialized.
/// </summary>
[System.Serializable]
public class SpecialString1
{

    [XmlAttribute("id")]
    public string _id;

    [XmlAttribute("base")]
    public string _base;
    [XmlAttribute("lv")]
    public string _lv;
    [XmlAttribute("lv_value")]
    public string _lv_value;

    /// <summary>
    /// These caches stay null until the matching property is first read, and they are then reused.
    /// </summary>
    private List<int> _id_list;
    private List<int> _base_list;
    private List<int> _lv_list;
    private List<int> _lv_value_list;

    /// <summary>
    /// Splits on '_' and int-parses every piece, so "3_10_25" gives [3, 10, 25]. A null string
    /// throws on Split, and an empty or non-numeric piece makes int.Parse throw FormatException.
    /// </summary>
    private List<int> StringToList(string str)
    {
        List<int> list = new List<int>();
        string[] t = str.Split('_');
        for (int i = 0; i < t.Length; i++)
        {
            list.Add(int.Parse(t[i]));
        }
        return list;
    }


    /// <summary>
    /// Each property parses its string once, on first access; a later change to the raw string is
    /// not reflected, because the cached list is returned from then on. XmlIgnore keeps these
    /// properties out of serialization.
    /// </summary>
    [XmlIgnore] public List<int> id_list { get { if (_id_list == null) { _id_list = StringToList(_id); } return _id_list; } }
    [XmlIgnore] public List<int> base_list { get { if (_base_list == null) { _base_list = StringToList(_base); } return _base_list; } }
    [XmlIgnore] public List<int> lv_list { get { if (_lv_list == null) { _lv_list = StringToList(_lv); } return _lv_list; } }
    [XmlIgnore] public List<int> lv_value_list { get { if (_lv_value_list == null) { _lv_value_list = StringToList(_lv_value); } return _lv_value_list; } }
}
