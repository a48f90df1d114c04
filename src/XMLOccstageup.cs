/*
 * Holds the class-advancement configuration read from XML. The root carries cost and description
 * indexes, a list of stage entries, model lists per stage, and separate blocks for the fourth and
 * fifth advancements. Lookups search lists in order and pick entries for the main player's
 * occupation through PlayerManager. Text IDs are resolved into strings through DataManager.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;

[XmlRoot("Root")]
[System.Serializable()]
public class XMLOccstageup : ScriptableObject
{
    [XmlAttribute("UpCostType")]
    public int UpCostType;                                       //CostType
    [XmlAttribute("UpCostVal")]
    public int UpCostVal;                            //CostCount
    [XmlAttribute("firstSkillDes")]
    public int firstSkillDes;                                    //默认技能说明索引

    [XmlElement("OccStage")]
    public List<OccstageupStageInfo> occstageupStageList = new List<OccstageupStageInfo>();

    [XmlElement("FourStage")]
    public OccFourStageInfo FourStageInfo = new OccFourStageInfo();                //第四次转职

    [XmlElement("modelList")]
    public List<OccstageupStageModelList> StageModelList = new List<OccstageupStageModelList>();

    [XmlElement("FiveStage")]
    public OccFiveStageInfo FiveStageInfo = new OccFiveStageInfo();                //第五次转职

    /// <summary>
    /// When CurrStep equals the number of stage entries, the last entry is returned without
    /// searching; for example, step 4 with four entries gives index 3. Otherwise the entry whose
    /// Stage equals CurrStep is returned, and a miss logs the step and returns null.
    /// </summary>
    public OccstageupStageInfo GetNowAwakeStepInfo(int CurrStep)
    {
        if (CurrStep == occstageupStageList.Count)
            return occstageupStageList[occstageupStageList.Count - 1];
        for (int i = 0; i < occstageupStageList.Count; i++)
        {
            if (CurrStep == occstageupStageList[i].Stage)
                return occstageupStageList[i];
        }
        if (LOG.LogError)
            Debug.LogError("转职信息不对：" + CurrStep);
        return null;
    }

    /// <summary>
    /// Reads the first stage entry's LevelLimit, so the list must hold at least one entry.
    /// </summary>
    public int GetFirstOccLv()
    {
        return occstageupStageList[0].LevelLimit;
    }

    /// <summary>
    /// Finds the model list for stage, then the model for the main player's occupation. If no model
    /// in the first matching list fits, later lists with the same stage are still checked before
    /// returning null.
    /// </summary>
    public OccstageupStageModel GetMyModel(int stage)
    {
        for (int i = 0; i < StageModelList.Count; i++)
        {
            if (StageModelList[i].stage == stage)
            {
                for (int j = 0; j < StageModelList[i].StageModelList.Count; j++)
                {
                    if (StageModelList[i].StageModelList[j].Occ == UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation)
                        return StageModelList[i].StageModelList[j];
                }
            }
        }
        return null;
    }
}

[System.Serializable()]
[XmlRoot("FourStage")]
public class OccFourStageInfo
{
    [XmlAttribute("LevelLimit")]
    public int LevelLimit;                           //NeedLv
    [XmlAttribute("TargetLv")]
    public int TargetLv;

    [XmlElement("DesLabOcc")]
    public List<OccFourStageDesLabOcc> OccFourStageDesLabOccList = new List<OccFourStageDesLabOcc>();

    [XmlElement("Labtip")]
    public List<OccFourStageLabtip> LabtipList = new List<OccFourStageLabtip>();

    [XmlElement("Property")]
    public List<OccFourStageProperty> PropertyList = new List<OccFourStageProperty>();

    [XmlElement("Constellation")]
    public List<OccFourStageConstellation> ConstellationList = new List<OccFourStageConstellation>();

    /// <summary>
    /// Returns empty when there is no main player. Otherwise it looks up the lab text ID for the
    /// player's occupation and resolves it through DataManager.GetString.
    /// </summary>
    public string GetAfterName
    {
        get
        {
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
                return string.Empty;
            for (int i = 0; i < OccFourStageDesLabOccList.Count; i++)
            {
                if (OccFourStageDesLabOccList[i].occ == UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation)
                    return UnitySingleton<DataManager>.Instance.GetString(OccFourStageDesLabOccList[i].lab);
            }
            return string.Empty;
        }
    }

    public OccFourStageConstellation GetFSInfo(int id)
    {
        for (int i = 0; i < ConstellationList.Count; i++)
        {
            if (ConstellationList[i].ID == id)
                return ConstellationList[i];
        }
        return null;
    }

    /// <summary>
    /// Joins property names from DataManager with newlines. A separator is added only after some
    /// text exists, so there is no leading newline, and an empty name adds no line.
    /// </summary>
    public string GetAddTypeName()
    {
        string name = string.Empty;
        for (int i = 0; i < PropertyList.Count; i++)
        {
            if (!string.IsNullOrEmpty(name))
                name += "\n";
            name += UnitySingleton<DataManager>.Instance.GetAddtionProName(PropertyList[i].Type);
        }
        return name;
    }

    /// <summary>
    /// Scales each property Value by count and formats it with a plus sign, one per line; with
    /// values 10 and 5 and count 2, the result is +20, a newline, then +10.
    /// </summary>
    public string GetAddTypeValue(int count = 1)
    {
        string value = string.Empty;
        for (int i = 0; i < PropertyList.Count; i++)
        {
            if (!string.IsNullOrEmpty(value))
                value += "\n";
            value += string.Format("+{0}", count * PropertyList[i].Value);
        }
        return value;
    }

    /// <summary>
    /// Resolves the lab text of the constellation with this ID, or returns an empty string when
    /// none matches.
    /// </summary>
    public string GetFSLabName(int id)
    {
        for (int i = 0; i < ConstellationList.Count; i++)
        {
            if (ConstellationList[i].ID == id)
                return UnitySingleton<DataManager>.Instance.GetString(ConstellationList[i].lab);
        }
        return string.Empty;
    }
}

[XmlRoot("DesLabOcc")]
[System.Serializable()]
public class OccFourStageDesLabOcc
{
    [XmlAttribute("occ")]
    public int occ;
    [XmlAttribute("lab")]
    public int lab;
}
