using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using System.Xml;

/// <summary>
/// One region of the upgrade wheel. Field names differ from the XML attribute names (needValue
/// loads into ndVaule), so fields can be renamed freely, but changing an attribute string stops
/// existing tables from loading it.
/// </summary>
[Serializable]
public class ZhuanJingLevel
{
    /// <summary>
    /// 转盘区域的id
    /// </summary>
    [XmlAttribute("id")]
    public int index; 
    /// <summary>
    /// 这是几倍区域的表示符，区分力度例如xx2（2倍区域）
    /// </summary>
    [XmlAttribute("lv")]
    public int lv;  
    /// <summary>
    /// 指针指向这个区域需要消耗的蚊子个数
    /// </summary>
    [XmlAttribute("needValue")]
    public int ndVaule; 
    /// <summary>
    /// 随机出的属性id
    /// </summary>
    [XmlAttribute("InitProp")]
    public int IProp;   
    /// <summary>
    /// 属性种类
    /// </summary>
    [XmlAttribute("class")]
    public int zjClass; 
    /// <summary>
    /// 属性名称的languageID
    /// </summary>
    [XmlAttribute("CLanguage")]
    public int cLanID;
    /// <summary>
    /// 需要向皇上进贡的金钱，level
    /// </summary>
    [XmlAttribute("Barrier")]
    public int barrier;
}

/// <summary>
/// 蚊子专精等级数据
/// </summary>
[Serializable]
public class ZhuanJingSP
{
    /// <summary>
    /// 类型id
    /// </summary>
    [XmlAttribute("index")]
    public int Id;
    /// <summary>
    /// 蚊子类型表명
    /// </summary>
    [XmlAttribute("class")]
    public int zjCs;
    /// <summary>
    /// 媚子类型的名称languageId
    /// </summary>
    [XmlAttribute("needLan")]
    public int ndLan;
    /// <summary>
    /// 媚子类型的等级languageId
    /// </summary>
    [XmlAttribute("LvLan")]
    public int lvLan;
    /// <summary>
    /// 媚子类型的属性languageId
    /// </summary>
    [XmlAttribute("PropLan")]
    public int ProLan;
    /// <summary>
    /// 媚子加属性
    /// </summary>
    [XmlAttribute("EffLv")]
    public int effID;
    /// <summary>
    /// 媚子等级上限
    /// </summary>
    [XmlAttribute("ndLimit")]
    public int ndLimit;

    /// <summary>
    /// 加成属性
    /// </summary>
    [XmlElement("Property")]
    public List<ProperInfo> proList = new List<ProperInfo>();
}

/// <summary>
/// 媚子属性结构
/// </summary>
[Serializable]
public class ProperInfo
{
    /// <summary>
    /// 属性类别
    /// </summary>
    [XmlAttribute("Type")]
    public int type;

    /// <summary>
    /// 属性值
    /// </summary>
    [XmlAttribute("Value")]
    public int value;
}

/// <summary>
/// 唤灵配置表
/// </summary>
[Serializable]
public class HuLingInfos
{
    /// <summary>
    /// 最大等级
    /// </summary>
    [XmlAttribute("MaxLevel")]
    public int maxLv;
    /// <summary>
    /// 属性信息
    /// </summary>
    [XmlElement("HuLing")]
    public List<HuLingList> hlList = new List<HuLingList>();
}

/// <summary>
/// 唤灵属性信息
/// </summary>
[Serializable]
public class HuLingList
{
    /// <summary>
    /// 类型ID
    /// </summary>
    [XmlAttribute("id")]
    public int id;
    /// <summary>
    /// 蚊子等级
    /// </summary>
    [XmlAttribute("level")]
    public int lv;
    /// <summary>
    /// 升级需要蚊子数量
    /// </summary>
    [XmlAttribute("needNum")]
    public int ndNum;

    /// <summary>
    /// 属性结构
    /// </summary>
    [XmlElement("Property")]
    public List<HuLingPropList> hlProList = new List<HuLingPropList>();

    /// <summary>
    /// 根据属性类型获取属性值
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public int GetOneProValueByType(int type)
    {
        // Linear scan where the first entry of the given type wins, so duplicate types after it
        // are ignored.
        for (int i = 0; i < hlProList.Count; ++i)
        {
            if (type == hlProList[i].type)
            {
                return hlProList[i].value;
            }
        }
        // No entry of that type gives 0, the same as a configured value of 0.
        return 0;
    }
}

/// <summary>
/// 属性结构体
/// </summary>
[Serializable]
public class HuLingPropList
{
    /// <summary>
    /// 属性类型
    /// </summary>
    [XmlAttribute("Type")]
    public int type;
    /// <summary>
    /// 属性值
    /// </summary>
    [XmlAttribute("Value")]
    public int value;
}

/// <summary>
/// 飞升地图信息
/// </summary>
[Serializable]
public class FlySkyMapInfo
{
    /// <summary>
    /// 飞升地图最大等级
    /// </summary>
    [XmlAttribute("MaxLv")]
    public int maxLv;

    /// <summary>
    /// 飞升地图表里面每一个条目信息
    /// </summary>
    [XmlElement("FlySkyInfo")]
    public List<FlySkyOneInfo> fsInfoList = new List<FlySkyOneInfo>();

    /// <summary>
    /// 获取飞升玩法当前等级的类型
    /// </summary>
    /// <param name="lv"></param>
    /// <returns></returns>
    public int GetFSCurTypeByLv(int lv)
    {
        // The level is matched against id, not showLv.
        for (int i = 0; i < fsInfoList.Count; ++i)
        {
            if (lv == fsInfoList[i].id)
            {
                return fsInfoList[i].cType;
            }
        }

        // An unknown level gives 0, which callers cannot tell apart from a real cType of 0.
        return 0;
    }

    /// <summary>
    /// 飞升地图当前的等级的ID类型
    /// </summary>
    /// <param name="lv"></param>
    /// <returns></returns>
    public int GetFSCurIDByLv(int lv)
    {
        // Looks up by id and returns the display level configured for that row.
        for (int i = 0; i < fsInfoList.Count; ++i)
        {
            if (lv == fsInfoList[i].id)
            {
                return fsInfoList[i].showLv;
            }
        }
        // An unknown level gives 0.
        return 0;
    }

    /// <summary>
    /// 根据当前等级获取当前等级相关的数据
    /// </summary>
    /// <param name="lv"></param>
    /// <returns></returns>
    public FlySkyOneInfo GetFSCurInfoByLv(int lv)
    {
        // The first row whose id equals lv is returned.
        for (int i = 0; i < fsInfoList.Count; ++i)
        {
            if (lv == fsInfoList[i].id)
            {
                return fsInfoList[i];
            }
        }
        // Null when the level has no row, so callers must check before use.
        return null;
    }

    /// <summary>
    /// 根据UI 类型，返回要显示的表格信息
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public List<FlySkyOneInfo> GetFSNewInfoListByType(int type)
    {
        // A new list is built on each call, so callers may change it without touching fsInfoList.
        List<FlySkyOneInfo> fsNewInfoList = new List<FlySkyOneInfo>();
        fsNewInfoList.Clear();
        // Matches keep the table's order; with no match the result is empty, never null.
        for (int i = 0; i < fsInfoList.Count; ++i)
        {
            if (type == fsInfoList[i].cType)
            {
                fsNewInfoList.Add(fsInfoList[i]);
            }
        }
        return fsNewInfoList;
    }
}

/// <summary>
/// 飞升地图表里面的信息
/// </summary>
[Serializable]
public class FlySkyOneInfo
{
    /// <summary>
    /// 对应id
    /// </summary>
    [XmlAttribute("id")]
    public int id;
    /// <summary>
    /// 显示等级
    /// </summary>
    [XmlAttribute("lv")]
    public int showLv;
    /// <summary>
    /// 称号的id
    /// </summary>
    [XmlAttribute("hbGoodID")]
    public int hbGoodId;
    /// <summary>
    /// 经验Id
    /// </summary>
    [XmlAttribute("expGoodID")]
    public int expGoodId;
    /// <summary>
    /// 使用称号消耗数
    /// </summary>
    [XmlAttribute("hbValue")]
    public int hbValue;
    /// <summary>
    /// 使用经验消耗的数量
    /// </summary>
    [XmlAttribute("expValue")]
    public ulong expValue;
    /// <summary>
    /// 头像图片
    /// </summary>
    [XmlAttribute("TexIcon1")]
    public string TexIcon1;
    /// <summary>
    /// 描述图片
    /// </summary>
    [XmlAttribute("TexIcon2")]
    public string TexIcon2;
    /// <summary>
    /// 是否boss标志
    /// </summary>
    [XmlAttribute("isBoss")]
    public int isBoss;
    /// <summary>
    /// 类型
    /// </summary>
    [XmlAttribute("cType")]
    public int cType;
    /// <summary>
    /// 飞升地图当前显示的Languageid
    /// </summary>
    [XmlAttribute("NameLan")]
    public int nameLanId;
    /// <summary>
    /// Each CanZJType child adds one entry. The initializer keeps the list non-null when none are
    /// present.
    /// </summary>
    [XmlElement("CanZJType")]
    public List<CanZJLanList> lanList = new List<CanZJLanList>();

}

[Serializable]
public class CanZJLanList
{
    [XmlAttribute("stateLanID")]
    public int lanID;
}
/// <summary>
/// The document's root element must be named Root. The element and attribute names below are
/// matched case-sensitively.
/// </summary>
[XmlRoot("Root")]
[Serializable]
public class talentskillconfig : ScriptableObject
{
    //--------------天赋技能--------------
    [XmlElement("TalentOcc")]
    public List<TalentOccInfo> talentOcc = new List<TalentOccInfo>();
    /// <summary>
    /// The element name is spelled with a capital K (TalentSKill), and table files must use the
    /// same spelling.
    /// </summary>
    [XmlElement("TalentSKill")]
    public List<TalentSkillTree> talents = new List<TalentSkillTree>();
    /// <summary>
    /// If no Reset element exists, the default instance stays with all costs at 0.
    /// </summary>
    [XmlElement("Reset")]
    public TalentReset resetCost = new TalentReset();
}

/// <summary>
/// Cost of resetting talents, as goods plus a gem amount.
/// </summary>
[Serializable]
public class TalentReset
{
    [XmlAttribute("goodsID")]
    public int goodsID;
    [XmlAttribute("goodsCost")]
    public int goodsCost;
    [XmlAttribute("gemCost")]
    public int gemCost;
}

[Serializable]
public class TalentSkillTree
{
    /// <summary>
    /// This is read from the tree's attribute. MyTalentSkill.TalentBranchID has no XmlAttribute, so
    /// it is not filled from this value.
    /// </summary>
    [XmlAttribute("TalentBranchID")]
    public int TalentBranchID;
    /// <summary>
    /// 职业
    /// </summary>
    [XmlAttribute("occ")]
    public int occ;
    /// <summary>
    /// 天赋系
    /// </summary>
    [XmlAttribute("branch")]
    public int branch;
    [XmlAttribute("TalentTreeNameIndex")]
    public int TalentTreeNameIndex;

    /// <summary>
    /// 解锁该系需消耗属性类型
    /// </summary>
    [XmlAttribute("needProType")]
    public int needProType;
    /// <summary>
    /// 该天赋系解锁需要的属性数值
    /// </summary>
    [XmlAttribute("needProNum")]
    public int needProNum;
    /// <summary>
    /// Each Talent child becomes one skill node of this tree.
    /// </summary>
    [XmlElement("Talent")]
    public List<MyTalentSkill> talents = new List<MyTalentSkill>();
}

/// <summary>
/// One talent node. Its TalentBranchID field carries no XmlAttribute, so the serializer reads it
/// only from a child element of that name, never from an attribute.
/// </summary>
[Serializable]
public class MyTalentSkill
{
    /// <summary>
    /// 技能ID
    /// </summary>
    [XmlAttribute("id")]
    public int TalentID;

    /// <summary>
    /// 技能名称
    /// </summary>
    [XmlAttribute("SkillName")]
    public int SkillName;

    /// <summary>
    /// 技能最大等级
    /// </summary>
    [XmlAttribute("maxLevel")]
    public int maxLevel;

    /// <summary>
    /// 技能图标
    /// </summary>
    [XmlAttribute("SkillIcon")]
    public string SkillIcon;
    
    /// <summary>
    /// 技能树中列
    /// </summary>
    [XmlAttribute("column")]
    public int mX;

    /// <summary>
    /// 技能树中行
    /// </summary>
    [XmlAttribute("row")]
    public int mY;

    /// <summary>
    /// 置灰(配表时手动修改)
    /// </summary>
    [XmlAttribute("ThisNoSkill")]
    public byte IsLock;

    /// <summary>
    /// 技能图标与连线箭头位置关系 0:下；1:上；2:左；3:右；
    /// </summary>
    [XmlAttribute("sprLType")]
    public int sprLType;
    /// <summary>
    /// 技能图标位置
    /// </summary>
    [XmlAttribute("sprLPos")]
    public string sprLPos;

    /// <summary>
    /// 技能图标缩放
    /// </summary>
    [XmlAttribute("sprLScale")]
    public string sprLScale;

    /// <summary>
    /// 技能图标、箭头y轴旋转
    /// </summary>
    [XmlAttribute("sprLRZ")]
    public int sprLRZ;


    /// <summary>
    /// 技能图标各个级别样式是否统一加载文件夹
    /// </summary>
    [XmlAttribute("bSprFlip")]
    public int bSprFlip;


    /// <summary>
    /// 天赋技能点所在的天赋系ID，和branch 关联
    /// </summary>
    public int TalentBranchID;

    /// <summary>
    /// 天赋技能等级信息
    /// </summary>
    [XmlElement("LvInfo")]
    public List<MyTalentLevelInfo> myTLI = new List<MyTalentLevelInfo>();
    /// <summary>
    /// 根据技能等级获取该技能信息
    /// </summary>
    /// <param name="Level"></param>
    /// <returns></returns>
    public MyTalentLevelInfo GetlevelInfoByLevel(int Level)
    {
        // The first entry whose level matches wins.
        for (int i = 0; i < myTLI.Count; ++i)
        {
            if (myTLI[i].level == Level)
            {
                return myTLI[i];
            }
        }
        // Null for any level without a LvInfo row, including levels above maxLevel.
        return null;
    }
}
//天赋技能影响的属性信息
public class TalentSkillProInfo
{
    public int SkillID;//技能ID
    public int CDDown;//技能CD减少
}

/// <summary>
/// One level row of a talent. needProPoint is a running total up to this level, not a per-level
/// cost.
/// </summary>
[Serializable]
public class MyTalentLevelInfo
{
    /// <summary>
    /// 技能点等级0 - 10
    /// </summary>
    [XmlAttribute("level")]
    public int level;
    /// <summary>
    /// 该技能等级需消耗的属性点(总和到该技能点)
    /// </summary>
    [XmlAttribute("needProPoint")]
    public int needProPoint;

    /// <summary>
    /// 需消前置技能ID
    /// </summary>
    [XmlAttribute("preSkillID")]
    public int preSkillID;

    /// <summary>
    /// 需消前置技能等级
    /// </summary>
    [XmlAttribute("preSkillLv")]
    public int preSkillLv;

    /// <summary>
    /// 技能等级描述
    /// </summary>
    [XmlAttribute("SkillLvDesc")]
    public int SkillLvDesc;

    /// <summary>
    /// 属性加成(-1表示无)(请注意writefile格式对应)
    /// </summary>
    [XmlAttribute("SkillLvDescPro")]
    public string SkillLvDescPro;

    /// <summary>
    /// 解锁该技能所需的该系技能点ID(觉醒系)
    /// </summary>
    [XmlAttribute("NeedBrachID")]
    public int NeedBrachID;
    /// <summary>
    /// 解锁该技能所需的该技能系类型(觉醒系)
    /// </summary>
    [XmlAttribute("NeedBranchType")]
    public int NeedBranchType;
    /// <summary>
    /// 解锁该技能所需的具觉醒系属性类型的个数
    /// </summary>
    [XmlAttribute("NeedBranchPoint")]
    public int NeedBranchPoint;

    /// <summary>
    /// 学习消耗钻石
    /// </summary>
    [XmlAttribute("LearnCost")]
    public int LearnCost;
}

[Serializable]
public class TalentOccInfo
{
    /// <summary>
    /// 职业
    /// </summary>
    [XmlAttribute("Occ")]
    public int occ;
    [XmlAttribute("NameIndex1")]
    public int NameIndex1;
    [XmlAttribute("NameIndex2")]
    public int NameIndex2;
    /// <summary>
    /// 天赋系
    /// </summary>
    [XmlElement("branch")]
    public List<TalentBrach> brachInfo = new List<TalentBrach>();
}

/// <summary>
/// Per-class talent branch entry, listed under TalentOccInfo.
/// </summary>
[Serializable]
public class TalentBrach
{
    /// <summary>
    /// 天赋系
    /// </summary>
    [XmlAttribute("type")]
    public int type;
    /// <summary>
    /// 天赋系加属性值的ID
    /// </summary>
    [XmlAttribute("TalentBranchID_1")]
    public int TalentBranchID_1;
    /// <summary>
    /// 天赋系解锁需加属性值的ID
    /// </summary>
    [XmlAttribute("TalentBranchID_2")]
    public int TalentBranchID_2;
}
