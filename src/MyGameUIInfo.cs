/*
 * Holds one UI entry's settings as read from a GameUIInfo XML element, with each public field
 * filled from the matching attribute by XmlSerializer.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;

[XmlRoot("GameUIInfo")]
[System.Serializable()]
public class MyGameUIInfo
{
	[XmlAttribute("ID")]
	public int id;
	[XmlAttribute("SoundID")]
	public int soundID;
	[XmlAttribute("Name")]
	public string name = string.Empty;
	[XmlAttribute("AssetName")]
	public string UIAssetName = string.Empty;
	[XmlAttribute("Layout")]										//该UI显示相对主UI的层级关系
	public int Layout;
	[XmlAttribute("Deep")]											//深度
	public int Deep;
	[XmlAttribute("OpenType")]										//在何种类型的界面打开
	public int OpenType;
	[XmlAttribute("UIType")]										//0:普通，1:主UI互斥，2:主UI兼容
	public int uiType;
	[XmlAttribute("KeyKodeBackNeedHide")]							//back键可否关闭
	public int KeyKodeBackNeedHide;
}
