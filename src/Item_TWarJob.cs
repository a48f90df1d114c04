/*
 * Shows the holder's name for one position slot and exposes the holder's role ID through
 * GetPlayerID. SetData takes the position from the record, or from ty when the record is null. It
 * shows the role name only when the record exists and has a nonzero role ID, and otherwise shows
 * localized string 102110.
 */
using UnityEngine;

public class Item_TWarJob : MonoBehaviour {

    uint playerID = 0;
    UILabel labname;
    bool bInit = false;

    private int JobType = 1;

    public uint GetPlayerID()
    {
        return playerID;
    }

    void InitComponent()
    {
        if(bInit) return;
        bInit = true;

        labname = transform.FindChild("Lab_Name").GetComponent<UILabel>();
    }

    public void SetData(TradeWarOffcialInfo twO, int ty)
    {
        InitComponent();
        // Reset first, so a slot refilled with a null record reports role ID 0.
        playerID = 0;
        if (twO != null)
        {
            JobType = twO.ucPos;
            playerID = twO.nRoleID;

        }
        else
        {
            JobType = ty;
        }

        if (playerID == 0 || twO == null)
        {
            labname.text = UnitySingleton<DataManager>.Instance.GetString(102110);
        }
        else
        {
            labname.text = twO.szRoleName;
        }
        
    }
}
