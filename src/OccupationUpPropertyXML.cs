/*
 * XML-serializable configuration for occupation stage advancement. It covers four-stage properties
 * and constellation upgrade costs, stages with their steps and per-occupation skills, per-stage
 * models, and the five-stage big and small stages. The helper methods pick entries in one of two
 * ways: by an ID field, or by comparing an occupation field with the main player's byOccupation.
 * Each lookup scans its list in order and returns the first match, or null or 0 when nothing
 * matches. GetUpLab reads the main player's goods count and current experience to build colored
 * upgrade-cost text. None of these types holds any state beyond its deserialized fields.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;

/// <summary>
/// Holds only a single lab attribute, which the XML serializer fills as an int and which defaults
/// to 0 when the attribute is absent.
/// </summary>
[XmlRoot("Labtip")]
[System.Serializable]
public class OccFourStageLabtip
{
    [XmlAttribute("lab")]
    public int lab = 0;
}

[XmlRoot("Property")]
[System.Serializable]
public class OccFourStageProperty
{
    /// <summary>
    /// 操作属性类型（达到7阶段直接调整为其它属性获得增加）
    /// </summary>
    [XmlAttribute("Type")]
    public int Type = 0;

    /// <summary>
    /// 属性显示的字符串（比如:"物理攻击"）
    /// </summary>
    [XmlAttribute("Name")]
    public string Name = string.Empty;

    /// <summary>
    /// 按characterAttribute模块中属性顺序排
    /// 百分比值则使用万分比值（***）
    /// 操作属性值
    /// </summary>
    [XmlAttribute("Value")]
    public int Value = 0;
}

[XmlRoot("Constellation")]
[System.Serializable]
public class OccFourStageConstellation
{
    /// <summary>
    /// 等级专用道具索引
    /// </summary>
    [XmlAttribute("ID")]
    public int ID = 0;

    /// <summary>
    /// 升级物品所需的索引
    /// </summary>
    [XmlAttribute("UpCostGoodsIndex")]
    public int UpCostGoodsIndex = 0;

    /// <summary>
    /// 升级物品所需数量
    /// </summary>
    [XmlAttribute("UpCostGoodsCount")]
    public int UpCostGoodsCount = 0;

    /// <summary>
    /// 升级物品所消耗经验
    /// </summary>
    [XmlAttribute("UpCostExp")]
    public ulong UpCostExp = 0;

    /// <summary>
    /// 描述文字id
    /// </summary>
    [XmlAttribute("lab")]
    public int lab = 0;

    /// <summary>
    /// 图片名字
    /// </summary>
    [XmlAttribute("TextureName")]
    public string TextureName = string.Empty;

    /// <summary>
    /// 获取升级物品的描述
    /// </summary>
    /// <returns></returns>
    public string GetUpLab()
    {
        // Builds the cost text as "name(owned/needed)" for the upgrade item, followed by the
        // experience part. Each part turns red when the player has less than is needed and green
        // otherwise. For example, owning 3 of a needed 5 gives "Name(3/5)" in red.
        string ItemLab = string.Empty;
        ItemLab = string.Format("{0}({1}/{2})", 
            UnitySingleton<DataManager>.Instance.GetString(UnitySingleton<GoodsManager>.Instance.GetGoods(UpCostGoodsIndex).TextName), 
            UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(UpCostGoodsIndex).ToString(), 
            UpCostGoodsCount);
        // The check is a strict less-than, so an owned count equal to UpCostGoodsCount counts as
        // enough: 5 of 5 shows green.
        ItemLab = (long)(ulong)UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(UpCostGoodsIndex) < UpCostGoodsCount ? MyColor.GetColor(ItemLab, EMyColor.Red) : MyColor.GetColor(ItemLab, EMyColor.Green);
        
        string ExpLab = string.Empty;
        // String 530842 is used as a format string; it receives the current experience and
        // UpCostExp, both passed through Helper.GetNumShowString with 1 as its second argument.
        ExpLab = string.Format(UnitySingleton<DataManager>.Instance.GetString(530842),
            Helper.GetNumShowString(UnitySingleton<PlayerManager>.Instance.MainPlayer.GetCurExp(),1),
            Helper.GetNumShowString(UpCostExp, 1));
        // As with the item part, experience equal to UpCostExp counts as enough and shows green.
        ExpLab = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetCurExp() < UpCostExp ? MyColor.GetColor(ExpLab, EMyColor.Red) : MyColor.GetColor(ExpLab, EMyColor.Green);

        string AllLab = string.Empty;
        // The colored item text fills the first placeholder of format string 530834 and the
        // colored experience text fills the second.
        AllLab = string.Format(UnitySingleton<DataManager>.Instance.GetString(530834), ItemLab, ExpLab);

        return AllLab;
    }
}

[XmlRoot("OccStage")]
[System.Serializable]
public class OccstageupStageInfo
{
    /// <summary>
    /// 星位所处阶级
    /// </summary>
    [XmlAttribute("Stage")]
    public int Stage = 0;

    /// <summary>
    /// 该阶级等级限制
    /// </summary>
    [XmlAttribute("LevelLimit")]
    public int LevelLimit = 0;

    /// <summary>
    /// 是否解锁技能（0为未解锁，1为解锁）
    /// </summary>
    [XmlAttribute("bSkill")]
    public int bSkill = 0;

    /// <summary>
    /// 是否解锁性格（0为未解锁，1为解锁）
    /// </summary>
    [XmlAttribute("bNatureNum")]
    public int bNatureNum = 0;

    /// <summary>
    /// 道具显示描述(0为不显示，1为显示)
    /// </summary>
    [XmlAttribute("bProperty")]
    public int bProperty = 0;

    /// <summary>
    /// 阶段描述lab（文字结尾）
    /// </summary>
    [XmlAttribute("DesLabOcc1")]
    public int DesLabOcc1 = 0;
    /// <summary>
    /// DesLabOcc1, DesLabOcc2 and DesLabOcc3 are picked by myDesLab for occupations 1, 2 and 3
    /// respectively.
    /// </summary>
    [XmlAttribute("DesLabOcc2")]
    public int DesLabOcc2 = 0;
    [XmlAttribute("DesLabOcc3")]
    public int DesLabOcc3 = 0;

    /// <summary>
    /// 阶数技能配置
    /// </summary>
    [XmlElement("Skill")]
    public List<OccstageupStageSkill> StageSkillList = new List<OccstageupStageSkill>();

    /// <summary>
    /// 每阶数内的步骤集合
    /// </summary>
    [XmlElement("Step")]
    public List<OccstageupStepInfo> occstageupStepList = new List<OccstageupStepInfo>();

    /// <summary>
    /// 通过StepID，得到实例
    /// </summary>
    /// <param name="ID"></param>
    /// <returns></returns>
    public OccstageupStepInfo GetStepInfoByID(int ID)
    {
        // Returns the first step whose ID equals the argument; if the IDs repeat, later duplicates
        // are never reached, and null comes back when none match.
        for (int i = 0; i < occstageupStepList.Count; i++)
        {
            if (occstageupStepList[i].ID == ID)
            {
                return occstageupStepList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 获取最后一个步骤的名字
    /// </summary>
    /// <returns></returns>
    public string GetLastStepName()
    {
        // Uses the last step in list order, so an empty step list throws
        // ArgumentOutOfRangeException.
        return UnitySingleton<DataManager>.Instance.GetString(occstageupStepList[occstageupStepList.Count - 1].nameDes);
    }

    /// <summary>
    /// Maps the main player's occupation 1, 2 or 3 to the matching description id; any other
    /// occupation value gives 0.
    /// </summary>
    public int myDesLab()
    {
        switch (UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation)
        {
            case 1: return DesLabOcc1;
            case 2: return DesLabOcc2;
            case 3: return DesLabOcc3;
            default: return 0;
        }
    }

    /// <summary>
    /// Returns the first skill entry whose Occ equals the main player's occupation, or null when
    /// this stage has none for it.
    /// </summary>
    public OccstageupStageSkill GetMySkill()
    {
        for (int i = 0; i < StageSkillList.Count; i++)
        {
            if (StageSkillList[i].Occ == UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation)
            {
                return StageSkillList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the last step's own property list rather than a copy, so changes made by a caller
    /// alter the loaded configuration; an empty step list throws.
    /// </summary>
    public List<OccstageupStepProp> GetlastStepProp()
    {
        return occstageupStepList[occstageupStepList.Count - 1].StepPropList;
    }
}

[XmlRoot("modelList")]
[System.Serializable]
public class OccstageupStageModelList
{
    /// <summary>
    /// 阶数
    /// </summary>
    [XmlAttribute("stage")]
    public int stage = 0;

    /// <summary>
    /// Each repeated model element becomes one entry, and the list stays empty when the element is
    /// absent.
    /// </summary>
    [XmlElement("model")]
    public List<OccstageupStageModel> StageModelList = new List<OccstageupStageModel>();
}

[XmlRoot("model")]
[System.Serializable]
public class OccstageupStageModel
{
    /// <summary>
    /// 职业
    /// </summary>
    [XmlAttribute("Occ")]
    public int Occ = 0;

    /// <summary>
    /// 图片编号
    /// </summary>
    [XmlAttribute("mID")]
    public int mID = 0;

    /// <summary>
    /// 星位图片Y坐标
    /// </summary>
    [XmlAttribute("PosY")]
    public float PosY = 0;

    /// <summary>
    /// 图片缩放
    /// </summary>
    [XmlAttribute("fScale")]
    public float fScale = 0;
}


[XmlRoot("Skill")]
[System.Serializable]
public class OccstageupStageSkill
{
    /// <summary>
    /// 职业
    /// </summary>
    [XmlAttribute("Occ")]
    public int Occ = 0;

    /// <summary>
    /// BeforeID and AfterID are read as plain ints and are returned together through GetMySkill for
    /// the player's occupation.
    /// </summary>
    [XmlAttribute("BeforeID")]
    public int BeforeID = 0;

    [XmlAttribute("AfterID")]
    public int AfterID = 0;
}

[XmlRoot("Step")]
[System.Serializable]
public class OccstageupStepInfo
{
    /// <summary>
    /// 当前步骤ID，显示图片
    /// </summary>
    [XmlAttribute("ID")]
    public int ID = 0;

    /// <summary>
    /// 当前步骤名字描述，(字符串不包含^)
    /// </summary>
    [XmlAttribute("nameDes")]
    public int nameDes = 0;

    /// <summary>
    /// 当前步骤点击详细描述(字符串中含有^)
    /// </summary>
    [XmlAttribute("InfoDes")]
    public int InfoDes = 0;

    /// <summary>
    /// 当前步骤新手任务描述(字符串中含有^)
    /// </summary>
    [XmlAttribute("QuestDes")]
    public int QuestDes = 0;

    /// <summary>
    /// 升阶套装ID
    /// </summary>
    [XmlAttribute("GoodsID")]
    public int GoodsID = 0;

    /// <summary>
    /// 当前升阶步骤获得属性
    /// </summary>
    [XmlElement("Property")]
    public List<OccstageupStepProp> StepPropList = new List<OccstageupStepProp>();
}

/// <summary>
/// The XML attribute Type is stored in proIndex; TypeName has no initializer, so it stays null when
/// the Name attribute is missing.
/// </summary>
[XmlRoot("Property")]
[System.Serializable]
public class OccstageupStepProp
{
    /// <summary>
    /// (对应characterAttribute模块中属性顺序排 索引)
    /// </summary>
    [XmlAttribute("Type")]
    public int proIndex = 0;

    /// <summary>
    /// (描述)
    /// </summary>
    [XmlAttribute("Name")]
    public string TypeName;

    /// <summary>
    /// (属性)
    /// </summary>
    [XmlAttribute("Value")]
    public int Value = 0;
}

[XmlRoot("FiveStage")]
[System.Serializable]
public class OccFiveStageInfo
{
    /// <summary>
    /// 星位突破阶级基础等级限制
    /// </summary>
    [XmlAttribute("LevelLimit")]
    public int LevelLimit = 0;

    /// <summary>
    /// 星位突破阶级大阶段目标等级？
    /// </summary>
    [XmlAttribute("TargetLv")]
    public int TargetLv = 0;

    /// <summary>
    /// 基础属性
    /// </summary>
    [XmlElement("AllProperty")]
    public List<OccstageupStepProp> AllStepPropList = new List<OccstageupStepProp>();

    /// <summary>
    /// 阶段描述lab
    /// </summary>
    [XmlElement("DesLabOcc")]
    public List<OccFourStageDesLabOcc> OccFiveStageDesLabOccList = new List<OccFourStageDesLabOcc>();

    /// <summary>
    /// Big stages are found by their stage field through GetFiveSBigStage, and small stages by
    /// their ID through GetFiveSSmallStage.
    /// </summary>
    [XmlElement("BigStage")]
    public List<OccFiveSBigStage> FiveSBigStage = new List<OccFiveSBigStage>();
    [XmlElement("SmallStage")]
    public List<OccFiveSSmallStage> FiveSSmallStage = new List<OccFiveSSmallStage>();

    /// <summary>
    /// 获取当前运的([])名字
    /// </summary>
    public string GetAfterName
    {
        // Returns an empty string when there is no main player or when no description entry
        // matches the player's occupation; otherwise it returns the looked-up string of the first
        // match.
        get
        {
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
            {
                return string.Empty;
            }
            for (int i = 0; i < OccFiveStageDesLabOccList.Count; i++)
            {
                if (OccFiveStageDesLabOccList[i].occ == UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation)
                {
                    return UnitySingleton<DataManager>.Instance.GetString(OccFiveStageDesLabOccList[i].lab);
                }
            }
            return string.Empty;
        }
    }

    /// <summary>
    /// Linear scan by ID; the first match wins and null means no small stage has that ID.
    /// </summary>
    public OccFiveSSmallStage GetFiveSSmallStage(int id)
    {
        for (int i = 0; i < FiveSSmallStage.Count; i++)
        {
            if (FiveSSmallStage[i].ID == id)
            {
                return FiveSSmallStage[i];
            }
        }

        return null;
    }
    /// <summary>
    /// Despite the parameter name, it matches against the stage field, returning the first such big
    /// stage or null.
    /// </summary>
    public OccFiveSBigStage GetFiveSBigStage(int id)
    {
        for (int i = 0; i < FiveSBigStage.Count; i++)
        {
            if (FiveSBigStage[i].stage == id)
            {
                return FiveSBigStage[i];
            }
        }

        return null;
    }
}
/// <summary>
/// Each BigStage element supplies string ids and a boss quest and group id; its stage field is the
/// key used by GetFiveSBigStage.
/// </summary>
[XmlRoot("BigStage")]
[System.Serializable]
public class OccFiveSBigStage
{
    [XmlAttribute("stage")]
    public int stage = 0;

    [XmlAttribute("stageNameLab")]
    public int stageNameLab = 0;

    [XmlAttribute("lastQuestNameLab")]
    public int lastQuestNameLab = 0;

    /// <summary>
    /// 小阶段名
    /// </summary>
    [XmlAttribute("smallStageNameLab")]
    public int smallStageNameLab = 0;
    [XmlAttribute("bossQuestID")]
    public int bossQuestID = 0;
    [XmlAttribute("bossGroupID")]
    public int bossGroupID = 0;
}

[XmlRoot("SmallStage")]
[System.Serializable]
public class OccFiveSSmallStage
{
    /// <summary>
    /// 小阶ID
    /// </summary>
    [XmlAttribute("ID")]
    public int ID = 0;
    /// <summary>
    /// 当前阶段描述
    /// </summary>
    [XmlAttribute("nameDes")]
    public int nameDes = 0;

    /// <summary>
    /// goodsID and goodsNum are read as ints with 0 defaults when the attributes are absent.
    /// </summary>
    [XmlAttribute("goodsID")]
    public int goodsID = 0;
    [XmlAttribute("goodsNum")]
    public int goodsNum = 0;

    /// <summary>
    /// 当前大运能获得的属性
    /// </summary>
    [XmlElement("Property")]
    public List<OccstageupStepProp> PropList = new List<OccstageupStepProp>();
}
