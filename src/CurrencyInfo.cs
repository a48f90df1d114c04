/*
 * Describes one currency entry filled by XmlSerializer: most fields come from XML attributes, the
 * GOWAY element fills goInfo, and EMoneyType exposes the raw type attribute as an EMoneyList
 * value.
 */
using System;
using System.Xml.Serialization;


[Serializable]
public class CurrencyInfo
{
    public CurrencyInfo() { }

    public EMoneyList EMoneyType
    {
        get
        {
            // The cast does not check the number, so a type value with no named EMoneyList member
            // is returned as is.
            return (EMoneyList)type;
        }
    }

    [XmlAttribute("type")]
    public Int32 type;
    [XmlAttribute("IconName")]
    public string IconName;
    [XmlAttribute("AppFID")]
    public Int32 AppFID;
    [XmlAttribute("GoodsIndex")]
    public Int32 GoodsIndex;
    [XmlAttribute("NameIndex")]
    public Int32 NameIndex;
    [XmlAttribute("_Desc")]
    public Int32 _Desc;
    [XmlElement("GOWAY")]
    public GoWayInfo goInfo;
    [XmlAttribute("OpenNPC")]
    public string OpenNPC;
    [XmlAttribute("OpenUIID")]
    public Int32 OpenUIID;
    /// <summary>
    /// Starts true, so an entry without a bShowInUI attribute is shown.
    /// </summary>
    [XmlAttribute("bShowInUI")]
    public bool bShowInUI = true;
}
