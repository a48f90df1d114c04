/*
 * Base build settings are read from a <BaseConfig> root. The root holds a few global attributes,
 * and each repeated <Config> element becomes a BaseInfo describing one build variant, identified
 * by its ConfigID. ToString(int) finds the first BaseInfo with the given ConfigID and formats its
 * main fields into a multi-line description. If none matches, it returns an error string instead.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

//这个是不能更新的	ABVersion.xml
[XmlRoot("BaseConfig")]
public class XMLBaseConfig
{
    [XmlAttribute("ConfigID")]
    public int ConfigID;
	
	
	
    [XmlAttribute("GameBaseVersion")]
    public string GameBaseVersion;//用于配置文件对应版本号
	
	[XmlAttribute("TTDataURL")]
    public string TTDataURL;

    [XmlElement("Config")]
    public List<BaseInfo> baseList = new List<BaseInfo>();//配置信息
	
	[XmlAttribute("BackYuMing")]
    public string BackYuMing=string.Empty;

    /// <summary>
    /// This is an overload taking an id, not an override, so the parameterless ToString keeps
    /// object's default. The lookup uses the argument, not the root's own ConfigID attribute:
    /// ToString(2) with no entry of ConfigID 2 returns "Error ID: 2".
    /// </summary>
    public string ToString(int id)
    {
        BaseInfo base_info = null;
        for (int i = 0; i < baseList.Count; i++)
        {
            if (baseList[i].ConfigID == id)
            {
                base_info = baseList[i];
                break;
            }
        }
        if (base_info != null)
        {
            return string.Format(
                "GameBaseVersion:{0}, ConfigID:{1},\n AppType:{2}, Log:{3}, AppNetType:{4}, SDKType:{5}, ChannelID:{6},\n AppConfigUrl:{7},\n TokenURL:{8},\n",
                            GameBaseVersion, id, base_info.AppType, base_info.Log, base_info.AppNetType, base_info.SDKType, base_info.ChannelID, base_info.AppConfigUrl, base_info.TokenURL);
        }
        return "Error ID: " + id;
    }
}
//XMLBaseConfig的辅助类
[System.Serializable]
public class BaseInfo
{
    [XmlAttribute("ConfigID")]
    public int ConfigID;
    //游戏类型，此类型用于本地调试，官方包和渠道包为1，第三方包为0，能看到输出的关键信息
    [XmlAttribute("AppType")]
    public int AppType;

    [XmlAttribute("Log")]
    public int Log;

    //连接类型
    [XmlAttribute("AppNetType")]
    public int AppNetType;

    [XmlAttribute("SDKType")]
    public int SDKType;

    [XmlAttribute("SDKPlatform")]
    public int SDKPlatform;

    [XmlAttribute("AppConfigUrl")]
    public string AppConfigUrl; 

    //设备信息请求 URL
    [XmlAttribute("DeviceInfoURL")]
    public string DeviceInfoURL;

    [XmlAttribute("ChannelID")]
    public int ChannelID;

	[XmlAttribute("TokenURL")]
    public string TokenURL;//生成token的地址

    [XmlAttribute("TTCid")]
    public int TT_cid;
	
	
    [XmlAttribute("uwid")]
    public int TT_uwid;
	
    /// <summary>
    /// PlatformRechargeType stays 1 when the attribute is absent, because the serializer keeps
    /// initializer values.
    /// </summary>
    [XmlAttribute("PlatformRechargeType")]
    public int PlatformRechargeType = 1;
}
