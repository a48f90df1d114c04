/*
 * Holds a scene's grid of cells, each with a height, and converts between grid indices and world
 * coordinates. Init(SceneInfo_Clinet) sizes the grid, fills the heights and records the cell size
 * and top-left origin. GetI and GetJ turn a world position into a column and row, and GetPosX and
 * GetPosZ turn them back; row j grows as world z falls. Height lookups return 0 outside the grid
 * or before it is built, while GetPos logs and returns the zero vector. NPC positions and portal
 * records are looked up by id.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
/// <summary>
///  场景数据
/// </summary>
public class SceneInfo
{
    /// <summary>
    /// Indexed [column i, row j], sized SceneWidth by SceneHeight by Init; it stays null until
    /// then.
    /// </summary>
    private WalkInfo[,] walkInfo;

    public List<AreaSetting> areainfo;                                                  //场景的功能区域AreaType
    public Dictionary<int, NPCInfo> NPC_Info;                                           //NPC_Id, NPCInfo
    public Dictionary<int, MonsterInfo> Monster_Info;                                     //monsterId,  monster list
    public Dictionary<int, ScenePortalInfo> Portal_Info;                                      //PortalID,  portal

    public bool bInit = false;
    public int SceneHeight = 100;
    public int SceneWidth = 100;
    private Vector3 topLeft = Vector3.zero;
    private float guidSize = 1f;

    public SceneInfo()
    {

    }

    public bool CanWalk(int i, int j)
    {
        if (i < SceneWidth && j < SceneHeight && i >= 0 && j >= 0)
        {
            return walkInfo[i, j].walkable;
        }
        return false;
    }

    float GetPosX(int i)
    {
        return i * guidSize + topLeft.x;
    }

    float GetPosZ(int j)
    {
        // With topLeft.z 50 and guidSize 2, row 3 maps to z = -6 + 50 = 44.
        return -j * guidSize + topLeft.z;
    }

    public Vector3 GetPos(int i, int j)
    {
        if (i < SceneWidth && j < SceneHeight && i >= 0 && j >= 0)
        {
            return new Vector3(GetPosX(i), walkInfo[i, j].posY, GetPosZ(j));
        }
        else
        {
            if (LOG.LogError)
            {
                Debug.LogError("i,j is error: " + i + "," + j);
            }
        }
        // Out-of-range indices fall through to here, so callers cannot tell them apart from a real
        // cell at the origin.
        return Vector3.zero;
    }

    public float GetY(Vector3 pos)
    {
        return GetY(GetI(pos), GetJ(pos));
    }
    //返回正确的y坐标
    public Vector3 GetRealVec(float x, float z)
    {
        Vector3 vPos = new Vector3(x, 0, z);
        float y = GetY(GetI(vPos), GetJ(vPos));
        return new Vector3(x, y, z);
    }

    /// <summary>
    /// Returns 0 both for indices outside the grid and when Init has not yet built walkInfo.
    /// </summary>
    public float GetY(int i, int j)
    {
        if (i < SceneWidth && j < SceneHeight && i >= 0 && j >= 0)
        {
            if (walkInfo == null)
            {
                return 0.0f;
            }
            return walkInfo[i, j].posY;
        }
        else
        {
            return 0.0f;
        }
    }

    public void GetIndex(Vector3 pos, out int i, out int j)
    {
        i = 0;
        j = 0;
        i = GetI(pos);
        j = GetJ(pos);
    }

    /// <summary>
    /// With topLeft.x 10, guidSize 2 and pos.x 15, the value handed to Helper.DoubleToInt is 2.5.
    /// </summary>
    public int GetI(Vector3 pos)
    {
        // The world offset is divided by guidSize to give the column index.
        return Helper.DoubleToInt((pos.x - topLeft.x) / guidSize);
    }

    public int GetJ(Vector3 pos)
    {
        // The z offset is negated, matching GetPosZ.
        return Helper.DoubleToInt((topLeft.z - pos.z) / guidSize);
    }

    /// <summary>
    /// Reads nothing and reports success without building the grid.
    /// </summary>
    public bool Init(string name)
    {
        return true;
    }

    /// <summary>
    /// 按照NPCid获取npc信息
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public Vector3 GetNPCByID(int id)
    {
        // An unknown id gives Vector3.zero after an optional warning.
        if (NPC_Info.ContainsKey(id))
        {
            return NPC_Info[id].pos;
        }

        if (LOG.Log)
        {
            Debug.LogWarning("This Map No NPC " + id);
        }
        return Vector3.zero;
    }

    /// <summary>
    /// 获取传送门信息
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public ScenePortalInfo GetPortalByID(int id)
    {
        // An unknown id gives a freshly constructed ScenePortalInfo rather than null.
        if (Portal_Info.ContainsKey(id))
        {
            return Portal_Info[id];
        }

        if (LOG.Log)
        {
            Debug.LogWarning("This Map No portal " + id);
        }
        return new ScenePortalInfo();
    }

    /// <summary>
    /// HeightInfo is read row by row: with width 100, cell (3, 2) takes element 2 * 100 + 3 = 203,
    /// so the list needs at least width times height entries. Only posY is filled per cell, and
    /// areainfo takes the settings' list reference.
    /// </summary>
    public bool Init(SceneInfo_Clinet cinfo)
    {
        bInit = true;
        SceneHeight = cinfo.walkSetting.SceneHeight;
        SceneWidth = cinfo.walkSetting.SceneWidth;
        this.walkInfo = new WalkInfo[SceneWidth, SceneHeight];

        for (int j = 0; j < SceneHeight; ++j)
        {
            for (int i = 0; i < SceneWidth; ++i)
            {
                this.walkInfo[i, j].posY = cinfo.walkSetting.HeightInfo[j * SceneWidth + i];
            }
        }

        guidSize = cinfo.walkSetting.GridSize;
        topLeft.x = cinfo.walkSetting.TopLeft_X;
        topLeft.y = cinfo.walkSetting.TopLeft_Y;
        topLeft.z = cinfo.walkSetting.TopLeft_Z;

        areainfo = cinfo.areaSetting;
        return true;
    }
}
