/*
 * Shows one capturable point's name, state icon and state text, and on click looks up the
 * organization stored for it. InitItem records the point's index and organization name from its
 * TradeWarBlwarkC entry, then SetState reads the point's current state from
 * DataManager.battleResState. RefreshData re-reads that state without touching the stored entry
 * data.
 */
using UnityEngine;

public class Item_TradeBlwark : MonoBehaviour {

    UILabel labName;
    UILabel labTeam;
    UISprite sprIcon;

    bool bInit = false;

    int jdID = 0;

    /// <summary>
    /// Empty means a click does nothing.
    /// </summary>
    string strBlwarkOrgName = string.Empty;

    void InitComponent()
    {
        if (bInit) return;
        bInit = true;

        labName = transform.FindChild("LabName").GetComponent<UILabel>();
        labTeam = transform.FindChild("LabTeam").GetComponent<UILabel>();
        sprIcon = transform.FindChild("sprIcon").GetComponent<UISprite>();
    }

    public void InitItem(TradeWarBlwarkC tbc)
    {
        InitComponent();

        strBlwarkOrgName = tbc.OrgName;
        labName.text = UnitySingleton<DataManager>.Instance.GetString(tbc.NameIndex);
        jdID = tbc.Index;

        SetState();
    }

    void SetState()
    {
        int curState = 0;
        // A point with no entry in battleResState is treated as state 0.
        if (UnitySingleton<DataManager>.Instance.battleResState.ContainsKey(jdID))
        {
            curState = UnitySingleton<DataManager>.Instance.battleResState[jdID];
        }

        // States 0, 1 and 2 each set a sprite and a localized text; any other value leaves the
        // previous icon and text unchanged.
        switch (curState)
        {
            case 0:
                sprIcon.spriteName = "Icon_0394";
                labTeam.text = UnitySingleton<DataManager>.Instance.GetString(102138);
                break;
            case 1:
                sprIcon.spriteName = "Icon_0396";
                labTeam.text = UnitySingleton<DataManager>.Instance.GetString(102151);
                break;
            case 2:
                sprIcon.spriteName = "Icon_0395";
                labTeam.text = UnitySingleton<DataManager>.Instance.GetString(102152);
                break;
        }
    }

    public void RefreshData()
    {
        // InitComponent is repeated so RefreshData works on a row whose InitItem has not run; jdID
        // is then 0.
        InitComponent();

        SetState();
    }

    /// <summary>
    /// Click handler; the stored organization name is passed to MainPlayer.FindRole.
    /// </summary>
    void OnClick()
    {
        if (!strBlwarkOrgName.Equals(string.Empty))
        {
            UnitySingleton<PlayerManager>.Instance.MainPlayer.FindRole(strBlwarkOrgName);
        }
    }
}
