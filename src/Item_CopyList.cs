/*
 * Fills one copy-level row from an ActiveRoomHierarchy: icon, name, level text and lock.
 * CheckChoice marks the row matching UIActiveCopy.wantGoRoomIndex. CheckRed sets the red dot, but
 * only for the row whose level limit is the current one for UIActiveCopy.WantShowID.
 */
using UnityEngine;

public class Item_CopyList : MonoBehaviour
{
    bool bInit = false;

    public int itemIndex = 0;
    public int lvLimits = 0;

    // ----
    GameObject objChoice;
    GameObject objLock;
    UILabel labName;
    UILabel labLV;
    UISprite Icon;
    
    GameObject objRed;
    /// <summary>
    /// The dot shows while the counter stored under scriptvar is below the allowed count. That
    /// count is Num, plus the buyData value when VIP level is above 0, plus the ItemVar value when
    /// ItemVar is set. With Num 3, one bought and a counter of 3, the test 3 &lt; 4 keeps the dot
    /// on.
    /// </summary>
    public void CheckRed()
    {
        AcCopyInfo curAcInfo = UnitySingleton<DataManager>.Instance.GetAcCopyinfoByID(UIActiveCopy.WantShowID);
        if(curAcInfo == null)
        {
            return;
        }
        int curNum = curAcInfo.Num;
        if(MyVip.VipRealLV > 0)
        {
            curNum += UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(curAcInfo.buyData);
        }
        if(!string.IsNullOrEmpty(curAcInfo.ItemVar))
        {
            curNum += UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(curAcInfo.ItemVar);
        }
        objRed.SetActive((UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(curAcInfo.scriptvar) < curNum));

    }
    void Init()
    {
        if (bInit)
            return;
        bInit = true;

        Icon = transform.FindChild("spr_Icon").GetComponent<UISprite>();
        objChoice = transform.FindChild("spr_Check").gameObject;
        objLock = transform.FindChild("spr_Lock").gameObject;
        labName = transform.FindChild("Lab_Name").GetComponent<UILabel>();
        labLV = transform.FindChild("Lab_Lv").GetComponent<UILabel>();
        objRed = transform.FindChild("spr_Red").gameObject;
    }
    public void SetData(ActiveRoomHierarchy info)
    {
        Init();

        gameObject.SetActive(true);

        itemIndex = info.RoomIndex;
        lvLimits = info.Levellimits;
        Icon.spriteName = info.iconName;

        objLock.SetActive((UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel < info.Levellimits));

        labName.text = UnitySingleton<DataManager>.Instance.GetString(info.nameDes);
        // Shows the level limit minus a fixed 370, so a limit of 400 reads 30.
        labLV.text = (info.Levellimits-370).ToString();
        labName.text = (UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel < info.Levellimits ? MyColor.SetColor(labName.text, EMyColor.Red) : MyColor.SetColor(labName.text, EMyColor.White));
        CheckChoice();
        // When the current limit is 0, the dot keeps whatever state it had. Rows are reused, so
        // that state may belong to an earlier entry.
        if(UnitySingleton<DataManager>.Instance.GetCurLvLimitsByRoomIndex(UIActiveCopy.WantShowID) == 0)
        {
            return;
        }
        if(UnitySingleton<DataManager>.Instance.GetCurLvLimitsByRoomIndex(UIActiveCopy.WantShowID) == info.Levellimits)
        {
            CheckRed();
        }
        else
        {
            // Every row other than the current limit's row has its dot cleared.
            objRed.SetActive(false);
        }
    }

    public void CheckChoice()
    {
        objChoice.SetActive(UIActiveCopy.wantGoRoomIndex == itemIndex);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
