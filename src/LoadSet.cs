/*
 * Maps the loading config XML onto a ScriptableObject. Each list uses XmlArray for its wrapper
 * element and XmlArrayItem for its child elements, and every item is declared nullable.
 * TransferInfo is a single element. The equipment icon types nest a list of position-to-icon pairs
 * under each occupation value.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Xml;
using System.Xml.Serialization;

[Serializable]
[XmlRoot("LoadSet")]
public class LoadSet : ScriptableObject
{
    /// <summary>
    /// The same ModelData type and item name "Model" serve two wrappers, ModelSet here and MapSet
    /// below, so the wrapper name alone tells the lists apart.
    /// </summary>
    [XmlArrayItem("Model", IsNullable = true, Type = typeof(ModelData))]
    [XmlArray("ModelSet")]
    public List<ModelData> ModelSet = new List<ModelData>();
    
    [XmlArray("RoleSoundSet")]
    [XmlArrayItem("RoleSound", IsNullable = true, Type = typeof(RoleSoundData))]
    public List<RoleSoundData> RoleSoundSet = new List<RoleSoundData>();
    
    [XmlArray("SoundInfo")]
    [XmlArrayItem("Sound", IsNullable = true, Type = typeof(SoundData))]
    public List<SoundData> SoundSet = new List<SoundData>();
    
    [XmlArrayItem("Icon", IsNullable = true, Type = typeof(IconData))]
    [XmlArray("IconSet")]
    public List<IconData> IconSet = new List<IconData>();
    
    [XmlArray("ColorSet")]
    [XmlArrayItem("Color", IsNullable = true, Type = typeof(BaseIntString))]
    public List<BaseIntString> ColorSet = new List<BaseIntString>();
    
    [XmlArrayItem("Model", IsNullable = true, Type = typeof(ModelData))]
    [XmlArray("MapSet")]
    public List<ModelData> maps = new List<ModelData>();
    
    [XmlArray("CharacterSet")]
    [XmlArrayItem("Character", IsNullable = true, Type = typeof(CharacterSet))]
    public List<CharacterSet> ChaSet = new List<CharacterSet>();
    
    [XmlArrayItem("Currency", IsNullable = true, Type = typeof(CurrencyInfo))]
    [XmlArray("GameCurrency")]
    public List<CurrencyInfo> currencys = new List<CurrencyInfo>();// 货币类型 游戏内元宝 金币  冲值软货币 冲值硬货币 真实金额 0 现金  升级经验 称号 游戏积分
    [XmlElement("Transfer")]
    public TransferInfo transferInfo = new TransferInfo();

    [XmlArray("Textures")]//Textures Textures是一个数组 LoadSet类中的textures是一个数组
    [XmlArrayItem("Texture", IsNullable = true, Type = typeof(BaseIntString))]//textures数组中的元素类型为BaseIntString
    public List<BaseIntString> textures = new List<BaseIntString>();

    [XmlArrayItem("OccIcon", IsNullable = true, Type = typeof(OccEquipIcon))]
    [XmlArray("EquipIcon")] //EquipIcon是一个数组 LoadSet类中的equipIcon是一个数组
    public List<OccEquipIcon> equipIcon = new List<OccEquipIcon>();//OccIcon数组中的元素类型为OccEquipIcon
}

[Serializable]
public class OccEquipIcon
{
    [XmlAttribute("Occ")]
    public int Occ;
    /// <summary>
    /// XmlElement with no wrapper means each Pos element appears directly under the OccIcon
    /// element.
    /// </summary>
    [XmlElement("Pos")]//Pos
    public List<EquipPosIcon> iconList = new List<EquipPosIcon>();
}

[Serializable]
[XmlRoot("Pos")]  // 属性字段用XmlAttribute, 对象声明用XmlRoot, 集合用XmlArray
public class EquipPosIcon
{
    [XmlAttribute("pos")]
    public int pos;
    [XmlAttribute("icon")]
    public string icon;
}
