/*
 * App startup settings are deserialized from an <AppConfig> root. Scalar flags are attributes,
 * while the URL, network, version and text blocks are child elements, alongside per-region URL and
 * notice lists. The two region lookups search linearly by regionID and return a new empty object
 * instead of null when nothing matches. FunctionCanUse and SetSwich read and write the
 * feature-switch list by ID. SetSwich appends a switch when its ID is absent, so later
 * FunctionCanUse calls see it. ToString joins the version, URL and endpoint fields into one
 * diagnostic line.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Security.Cryptography;

/// <summary>
/// 游戏初始配置
/// </summary>
[XmlRoot("AppConfig")]
public  class XMLAppConfig
{
    /// <summary>
    /// If the attribute is missing, this keeps its initializer value of 3.
    /// </summary>
    [XmlAttribute("OneAccPlayerNum")]
    public int OneAccPlayerNum = 3;

    //游戏类型，此类型用于本地调试，官方包和渠道包为1，第三方包为0，能看到输出的关键信息
    [XmlAttribute("GameType")]
    public int GameType;

    //连接类型，此类型用于是连接内网还是连接外网 ，默认为0外网，1为内网
    [XmlAttribute("NetType")]
    public int NetType;

    //0,加载GM工具 ，1,不加载GM工具
    [XmlAttribute("GMType")]
    public int GMType;

    /// <summary>
    /// Unlike the neighbouring blocks, webInfo has no initializer, so it stays null when the XML
    /// has no &lt;IOSRecharge&gt; element.
    /// </summary>
    [XmlElement("IOSRecharge")]
    public IOSRechargeWebInfo webInfo;//不用变动了

    [XmlElement("URL")]
    public MyURL URL = new MyURL();//不用变动了

    [XmlElement("URLList")]
    public List<MyURLList> myURLList = new List<MyURLList>();

    //内网参数设置
    [XmlElement("LocalNet")]
    public XMLNet LocalNet = new XMLNet();//不用变动了

    //外网参数设置
    [XmlElement("OuterNet")]
    public XMLNet OuterNet = new XMLNet();//不用变动了

    [XmlElement("Version")]
    public XMLVersion MyVersion = new XMLVersion();//不用变动了

    //功能开关
    [XmlArray("Switch"), XmlArrayItem(ElementName = "switchInfo", Type = typeof(BaseSwitch), IsNullable = true)]
    public List<BaseSwitch> baseSwitchList = new List<BaseSwitch>();

    [XmlElement("Loading")]
    public BaseString _LoadingTips = new BaseString();//不用变动了

    //游戏公告
    [XmlElement("NoticeTips")]
    public List<AppNoticeTips> _NoticeTips = new List<AppNoticeTips>();

    [XmlElement("UpdateTips")]
    public BaseString _UpdateTips = new BaseString();

    /// <summary>
    /// The first entry whose regionID matches wins, and later duplicates are never reached. On no
    /// match the caller gets a MyURLList whose fields are all null.
    /// </summary>
    public MyURLList GetURLListByRegion(string reID)
    {
        for (int i = 0; i < myURLList.Count; i++)
        {
            if (myURLList[i].regionID == reID) return myURLList[i];
        }
        return new MyURLList();
    }
    /// <summary>
    /// Works like the URL lookup: first match wins, otherwise a new AppNoticeTips with a null
    /// regionID and an empty NoticeList.
    /// </summary>
    public AppNoticeTips GetNoticeListByRegion(string reID)
    {
        for (int i = 0; i < _NoticeTips.Count; i++)
        {
            if (_NoticeTips[i].regionID == reID) return _NoticeTips[i];
        }
        return new AppNoticeTips();
    }
    //是否使用该功能
    public bool FunctionCanUse(int fID)
    {
        // An ID with no switch counts as off. For example, if no entry has ID 7, FunctionCanUse(7)
        // returns false. With duplicate IDs only the first one is consulted.
        for (int i = 0; i < baseSwitchList.Count; i++)
        {         
            if (baseSwitchList[i].ID == fID) return baseSwitchList[i].FunctionCanUse;
        }
        return false;
    }
    /// <summary>
    /// SetSwich changes only the first switch with a matching ID. Otherwise it appends one:
    /// SetSwich(5, 1) on a list without ID 5 adds {ID=5, _on=1}, and FunctionCanUse(5) then returns
    /// true.
    /// </summary>
    public void SetSwich(int fID, byte isOn)
    {
        for (int i = 0; i < baseSwitchList.Count; i++)
        {
            if (baseSwitchList[i].ID == fID)
            {
                baseSwitchList[i]._on = isOn;
                return;
            }
        }
        BaseSwitch newSwitch = new BaseSwitch();
        newSwitch.ID = fID;
        newSwitch._on = isOn;
        baseSwitchList.Add(newSwitch);
    }

    public override string ToString()
    {
        // Application.version is joined to the front of the format string. The nine placeholders
        // then take, in order, the show version, app version, app, resource and comment URLs, and
        // the local and outer IP and port.
        string info = string.Format(UnityEngine.Application.version + "___Version:[{0}]-[{1}],appurl:{2},resurl:{3},comurl:{4},loacnet:{5}:{6},outnet:{7}:{8}",
                               MyVersion.ShowVersion, MyVersion.AppVesion, URL.AppURL, URL.ResURL, URL.CommentURL
                               , LocalNet.Ip, LocalNet.Port, OuterNet.Ip, OuterNet.Port);
        return info;
    }
}


[System.Serializable]
public class IOSRechargeWebInfo
{
    [XmlAttribute("UseLevel")]
    public int Level;
    [XmlAttribute("Switch")]
    public byte Switch;
    [XmlAttribute("rURL")]
    public string reURL = string.Empty;
}

[System.Serializable]
public class BaseSwitch
{
    [XmlAttribute("ID")]
    public int ID;

    [XmlAttribute("On")]
    public byte _on;//1on,0off

    /// <summary>
    /// Only the byte value 1 counts as on. Any other value, such as 2, reads as off.
    /// </summary>
    public bool FunctionCanUse{ get{ return _on==1;} }
}

//字符串
[System.Serializable]
public class BaseString
{
    [XmlAttribute("str")]
    public string Str;
}

/// <summary>
/// BaseIntInt and BaseIntString are general ID/value pairs stored as attributes. They differ only
/// in whether Value is parsed as an int or kept as text.
/// </summary>
[System.Serializable]
public class BaseIntInt
{
    [XmlAttribute("ID")]
    public int ID;

    [XmlAttribute("Value")]
    public int Value;
}
[System.Serializable]
public class BaseIntString
{
    [XmlAttribute("ID")]
    public int ID;

    [XmlAttribute("Value")]
    public string Value;
}

[System.Serializable]
public class MyURL
{
    [XmlAttribute("ResURL")]
    public string ResURL;
    [XmlAttribute("ResURL_Secend")]
    public string ResURL_Secend;
    [XmlAttribute("AppURL")]
    public string AppURL;
    [XmlAttribute("CommentURL")]
    public string CommentURL;
    [XmlAttribute("FiveStarURL")]
    public string FiveStarURL;
    [XmlAttribute("FBDianZan")]
    public string FBDianZan;
    [XmlAttribute("GMURL")]
    public string GMURL;
    [XmlAttribute("NotGuestURL")]
    public string NotGuestURL;
    [XmlAttribute("OfficialSiteURL")]
    public string OfficialSiteURL;
    [XmlAttribute("LoginSubURL")]
    public string LoginSubURL;//登陆点击
    [XmlAttribute("SuccessSubURL")]
    public string SuccessSubURL;//领奖
    [XmlAttribute("TenSecondDownSubURL")]
    public string TenSecondDownSubURL;//下载时间超过10秒
}

[System.Serializable]
public class XMLNet
{
    [XmlAttribute("Ip")]
    public string Ip;
    [XmlAttribute("Port")]
    public int Port;
}

[System.Serializable]
public class XMLVersion
{
    [XmlAttribute("ShowVersion")]
    public string ShowVersion;
    [XmlAttribute("AppVesion")]
    public string AppVesion;
}

[System.Serializable]
public class AppNoticeTips
{
    [XmlAttribute("regionID")]
    public string regionID;

    [XmlElement("Notice")]
    public List<NoticeInfo> NoticeList = new List<NoticeInfo>();
}

[System.Serializable]
public class NoticeInfo
{
    [XmlAttribute("Num")]
    public int Num;

    [XmlAttribute("NoticName")]
    public string NoticName;

    /// <summary>
    /// The field NoticDes is bound to the XML attribute NoticContentID. It stays an empty string
    /// when that attribute is absent.
    /// </summary>
    [XmlAttribute("NoticContentID")]
    public string NoticDes = string.Empty;
}

[System.Serializable]
public class MyURLList
{
    [XmlAttribute("regionID")]
    public string regionID;
    [XmlAttribute("FiveStarURL")]
    public string FiveStarURL;
    [XmlAttribute("HdnqURL")]
    public string HdnqURL;
    [XmlAttribute("FBDianZan")]
    public string FBDianZan;
    [XmlAttribute("WEBAC")]
    public string WebAc;
}

[Serializable]
public class GameSwitch
{
    public GameSwitch()
    {

    }
}
