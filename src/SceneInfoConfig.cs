/*
 * Maps the scene data read from XML onto objects. A walk setting holds the grid dimensions, the
 * cell size, a top-left origin and a flat list of height samples, and the root also holds a list
 * of rectangular areas keyed by AreaID. The root is a ScriptableObject, so the same data can also
 * be held as a Unity asset.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;


[Serializable]
[XmlRoot("SceneInfo_Clinet")]
public	class	SceneInfo_Clinet:ScriptableObject
{
	[XmlElement("WalkSetting")]
	public	WalkSetting_Clinet	walkSetting=new WalkSetting_Clinet();
	[XmlElement("AreaInfo")]
	public	List<AreaSetting>	areaSetting=new List<AreaSetting>();

}
[Serializable]
[XmlRoot("WalkSetting")]
public	class	WalkSetting_Clinet
{
	[XmlAttribute("SceneHeight")]
	public	int	SceneHeight;
	[XmlAttribute("SceneWidth")]
	public	int	SceneWidth;
	[XmlAttribute("GridSize")]
	public	float	GridSize;
	[XmlAttribute("TopLeft_X")]
	public	float	TopLeft_X;
	[XmlAttribute("TopLeft_Y")]
	public	float	TopLeft_Y;
	[XmlAttribute("TopLeft_Z")]
	public	float	TopLeft_Z;
	/// <summary>
	/// Each H child element adds one value in document order, and nothing here checks the count
	/// against SceneWidth or SceneHeight.
	/// </summary>
	[XmlElement("H")]
	public	List<float>	HeightInfo=new List<float>();
}
[Serializable]
[XmlRoot("AreaInfo")]
public	class	AreaSetting
{
	[XmlAttribute("AreaID")]
	public	int AreaID;
	[XmlAttribute("AreaLeft")]
	public	float	AreaLeft;
	[XmlAttribute("AreaTop")]
	public	float	AreaTop;
	[XmlAttribute("AreaHeight")]
	public	float	AreaHeight;
	[XmlAttribute("AreaWidth")]
	public	float	AreaWidth;
}
