/*
 * Defines the attribute-bonus configuration that XmlSerializer reads into a ScriptableObject with
 * two lists. Each list sits inside its own wrapper element, AddList or BaseInfo, and each item
 * element names the class it fills. AddtionCInfo holds how one bonus is named, scaled and
 * computed, and GameBasePropertyInfo holds how one base property links to server ids and is shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;
using System.Xml;


[Serializable]
[XmlRoot("Addtion")]
public class AddtionConfig : ScriptableObject
{
    /// <summary>
    /// XmlArray names the wrapping element AddList, and XmlArrayItem makes each AddtionInfo child
    /// inside it an AddtionCInfo.
    /// </summary>
    [XmlArray("AddList")]
    [XmlArrayItem(ElementName = "AddtionInfo", IsNullable = true, Type = typeof(AddtionCInfo))]

    public List<AddtionCInfo> infos = new List<AddtionCInfo>();
    [XmlArray("BaseInfo")]
    [XmlArrayItem(ElementName = "GameAddtionInfo", IsNullable = true, Type = typeof(GameBasePropertyInfo))]
    public List<GameBasePropertyInfo> baseInfo = new List<GameBasePropertyInfo>();
}

[Serializable]
public class AddtionCInfo
{
    [XmlAttribute("Index")]
    public int index;

    [XmlAttribute("NameIndex")]
    public int NameIndex;

    [XmlAttribute("ProIndex")]
    public int ProIndex;

    /// <summary>
    /// Stored as a byte flag instead of a bool, so the XML gives it as a number.
    /// </summary>
    [XmlAttribute("isFloatData")]
    public byte isFloatData;

    [XmlAttribute("ShowPercent")]
    public byte ShowPercent;

    /// <summary>
    /// Raw value from the XML; read it through GetValueScale, which replaces values that cannot be
    /// used.
    /// </summary>
    [XmlAttribute("GetValueScale")]
    public float _GetValueScale;
    /// <summary>
    /// Returns 1 for any stored value of zero or less, which includes a missing attribute: 0 or -2
    /// gives 1, while 0.5 gives 0.5, so a multiplication by it never zeroes or flips the sign.
    /// </summary>
    public float GetValueScale
    {
        get 
        {
            if (_GetValueScale <= 0)
                return 1;
            return _GetValueScale;
         }
    }

    [XmlAttribute("MathFA")]
    public float MathFA;

    [XmlAttribute("MathScore")]
    public float MathScore;

    [XmlAttribute("MathFB")]
    public float MathFB;

    [XmlAttribute("MathType")]
    public int MathType;
}

//  ////加成队列的附加属性（属性原始项）
[Serializable]
public class GameBasePropertyInfo		//这些属性涉及伤害，不能更新 beign
{
    [XmlAttribute("AddId")]
    public int AddId;			//加成id

    [XmlAttribute("Sort")]
    public byte Sort;			//显示排序使用

    [XmlAttribute("Type")]
    public byte Type;			//属性大类

    [XmlAttribute("isFloat")]
    public byte isFloat;			//加成值是否是浮点型

    [XmlAttribute("DescIndex")]
    public int DescIndex;		//属性描述（没有使用）

    [XmlAttribute("ServerAddID")]
    public int ServerAddID;  //AddID对应的服务器配置 status_attr_name表索引

    [XmlAttribute("ServerAddID2")]
    public int ServerAddID2;  //AddID对应的服务器配置第二个加值

    /// <summary>
    /// Links this property to the child addition id that is added into it when result properties
    /// are computed.
    /// </summary>
    [XmlAttribute("UpAdditionID")]
    public int UpAdditionID;		//计算result属性时，上级属性累加的  子属性addtionid

    [XmlAttribute("ShowPercent")]
    public byte ShowPercent;			//默认界面显示米

    [XmlAttribute("NameIndex")]
    public int NameIndex;		//显示名称键值

    [XmlAttribute("ShortNameIndex")]
    public int ShortNameIndex;		//显示属性精简名称

    [XmlAttribute("isShow")]
    public int isShow;		//显示

    [XmlAttribute("lanID")]
    public int lanID;			//在属性浮动界面显示名称

    /****以下的值 Misc表中res表中的FloatScale*******/
    [XmlAttribute("FloatScale")]
    public float FloatScale = 1f;				//属性大版本飘字使用的快捷方式比例控制
};  //这些属性涉及伤害，不能更新 end
