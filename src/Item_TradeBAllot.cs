/*
 * Draws one member row in the reward allotment list, showing level, name and a check marker.
 * SetData fills the row and keeps the member's role id. CheckMe shows the marker when a given id
 * matches that role id. A click posts the row's id to UIBattleAllot.WantCheckID, and the list
 * re-marks all rows on its next physics tick.
 */
using UnityEngine;

public class Item_TradeBAllot : MonoBehaviour
{
    private UILabel labName;

    private UILabel labLv;

    private GameObject objCheck;

    private uint playerID;

    private bool bInit;

    private void InitComponent()
    {
        if (this.bInit)
        {
            return;
        }
        this.bInit = true;
        this.labName = base.transform.FindChild("LabName").GetComponent<UILabel>();
        this.labLv = base.transform.FindChild("LabLv").GetComponent<UILabel>();
        this.objCheck = base.transform.FindChild("Check").gameObject;
    }

    public void Hide()
    {
        base.gameObject.SetActive(false);
    }

    public void SetData(TradeMemberInfo tmi, uint cID)
    {
        this.InitComponent();
        this.labLv.text = tmi.level.ToString();
        this.labName.text = UnitySingleton<DataManager>.Instance.GetPlayerNameWithKnigt(tmi.szRoleName, (int)tmi.knightID);
        this.playerID = tmi.roleid;
        this.CheckMe(cID);
    }

    public void CheckMe(uint cID)
    {
        if (!this.bInit)
        {
            return;
        }
        // A zero id marks a row with no member, so the row is never checked, even when cID is also
        // zero.
        if (this.playerID == 0u)
        {
            this.objCheck.SetActive(false);
            return;
        }
        this.objCheck.SetActive(cID == this.playerID);
    }

    private void OnClick()
    {
        if (this.playerID > 0u)
        {
            UIBattleAllot.WantCheckID = this.playerID;
        }
    }
}
