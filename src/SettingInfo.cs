/*
 * Declares XML-mapped map data: peace areas given by two corner points, server NPC and portal
 * entries, and float wrappers for vectors and rotations. MyVector3 and MyVector4 keep public
 * parameterless constructors, which XmlSerializer requires, and convert to and from the Unity
 * types.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
[XmlRoot("PeaceAreaInfo")]
public class PeaceAreaSetting
{
    [XmlAttribute("ID")]
    public int ID;  //地图ID

    [XmlAttribute("X1")]
    public float x1;    //地图区域点1坐标值x

    [XmlAttribute("Z1")]
    public float z1;    //地图区域点1坐标值z

    [XmlAttribute("X2")]
    public float x2;    //地图区域点2坐标值x

    [XmlAttribute("Z2")]
    public float z2;    //地图区域点2坐标值z
}

[Serializable]
[XmlRoot("NPCList")]
public class NPCList_Server
{
    [XmlAttribute("ID")]
    public int ID;          //ID

    [XmlElement("Pos")]
    public MyVector3 Pos = new MyVector3(); //位置

    [XmlElement("Rotation")]
    public MyVector4 Rotation = new MyVector4();    //旋转
}

[Serializable]
[XmlRoot("PortalList")]
public class PortalList_Server
{
    [XmlAttribute("Index")]
    public int Index;   //Index 数据ID（数据查找时使用的键值）

    [XmlAttribute("ToMapID")]
    public int ToMap;   //ToMapID 传送门的目标MapID（对应ZoneSetting的ID）

    [XmlAttribute("ToIndex")]
    public int ToIndex; //ToIndex 传送门的目标索引

    [XmlElement("Pos")]
    public MyVector3 Pos = new MyVector3(); //Position 传送点的坐标位置
}


[Serializable]
public class MyVector3
{
    [XmlAttribute("x")]
    public float x;

    [XmlAttribute("y")]
    public float y;

    [XmlAttribute("z")]
    public float z;

    /// <summary>
    /// Copies the components one to one.
    /// </summary>
    public MyVector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public MyVector3(Vector3 v)
    {
        x = v.x;
        y = v.y;
        z = v.z;
    }

    public MyVector3()
    {

    }

    public Vector3 GetVector3()
    {
        return new Vector3(x, y, z);
    }

}

[Serializable]
public class MyVector4
{
    [XmlAttribute("x")]
    public float x;

    [XmlAttribute("y")]
    public float y;

    [XmlAttribute("z")]
    public float z;

    [XmlAttribute("w")]
    public float w;

    /// <summary>
    /// Copies the four components.
    /// </summary>
    public MyVector4(float x, float y, float z, float w)
    {
        this.x = x;
        this.y = y;
        this.z = z;
        this.w = w;
    }

    public MyVector4(Vector4 v)
    {
        x = v.x;
        y = v.y;
        z = v.z;
        w = v.w;
    }

    /// <summary>
    /// Stores the quaternion's raw components, so GetQuaternion rebuilds the same rotation.
    /// </summary>
    public MyVector4(Quaternion q)
    {
        x = q.x;
        y = q.y;
        z = q.z;
        w = q.w;
    }

    public MyVector4()
    {

    }

    public Vector4 GetVector4()
    {
        return new Vector4(x, y, z, w);
    }

    /// <summary>
    /// Builds the quaternion straight from the stored values without normalising them.
    /// </summary>
    public Quaternion GetQuaternion()
    {
        return new Quaternion(x, y, z, w);
    }

}
