/*
 * Records a character's main model id and its cached name, plus extra model ids keyed by equipment
 * slot. The Try methods fill a value only while it is still unset and the id is positive. The Set
 * methods overwrite it, and log a non-positive id when error logging is on. Both look up the model
 * name through DataManager.
 */
using System.Collections.Generic;
using UnityEngine;

public class EquipInfo
{
    public int mode_id;
    public string modeName = string.Empty;
    public EquipHolder eAsset;
    public Dictionary<EQUIP_POS, int> other_model = new Dictionary<EQUIP_POS, int>();

    public EquipInfo() { }
    public EquipInfo(int modeID)
    {
        SetModel(modeID);
    }

    /// <summary>
    /// Zero is the unset marker, so a default-constructed instance counts as empty.
    /// </summary>
    public bool IsEmpty { get { return mode_id == 0; } }

    public static EquipInfo Empty()
    {
        return new EquipInfo();
    }

    public void TrySetModel(int modeID)
    {
        // This never replaces an existing model: once mode_id is non-zero, later calls do nothing.
        if (IsEmpty && modeID > 0)
        {
            modeName = UnitySingleton<DataManager>.Instance.GetModelName(modeID);
            mode_id = modeID;
        }
    }

    public void SetModel(int modeID)
    {
        // A zero or negative id leaves both mode_id and modeName unchanged.
        if (modeID > 0)
        {
            modeName = UnitySingleton<DataManager>.Instance.GetModelName(modeID);
            mode_id = modeID;
        }
        else if (LOG.LogError)
        {
            Debug.LogError("模型ID不对：" + modeID);
        }
    }

    public void TrySetOtherModel(EQUIP_POS pos, int modeID)
    {
        // The first positive id stored for a slot wins, and later tries for that slot are ignored.
        if (!other_model.ContainsKey(pos) && modeID > 0)
        {
            other_model[pos] = modeID;
        }
    }

    public void SetOtherModel(EQUIP_POS pos, int modeID)
    {
        if (modeID > 0)
        {
            other_model[pos] = modeID;
        }
        else if (LOG.LogError)
        {
            Debug.LogError("模型ID不对：" + pos + " , " + modeID);
        }
    }
}
