/*
 * Shows one activity row built from a server progress entry. SetData looks up the activity config
 * by the entry's activity id, then fills the icon, name, progress-state text and per-round count.
 * It keeps the config's id and go-way target for the two click handlers. Init finds the child
 * widgets once, on the first SetData.
 */
using UnityEngine;

public class Item_BKActive : MonoBehaviour 
{
    bool bInit = false;
    private UISprite icon;
    private UILabel aName;
    private UILabel count;
    private UILabel state;
    private GoWayInfo goWay;

    private int ActiveId;

    void Init()
    {
        if (bInit)
            return;

        bInit = true;
        icon = transform.FindChild("Btn_A/bg").GetComponent<UISprite>();
        aName = transform.FindChild("Lab_name").GetComponent<UILabel>();
        count = transform.FindChild("Lab_Count").GetComponent<UILabel>();
        state = transform.FindChild("Lab_State").GetComponent<UILabel>();
    }

    public void SetData(MineServerActiveList MSAList)
    {
        Init();

        BKActiveList MBackAct = UnitySingleton<DataManager>.Instance.GetListByActiveID(MSAList.nActID);

        // With no config for this id, the method returns before any widget changes, so the row
        // keeps its earlier text, active state, ActiveId and goWay.
        if (MBackAct == null)
        {
            return;
        }
        ActiveId = MBackAct.id;
        icon.spriteName = MBackAct.iconName;

        aName.text = UnitySingleton<DataManager>.Instance.GetString(MBackAct.nameID);

        // Once the current value reaches the final value, both sides show the final round count in
        // red. Example: nFinalVal 10, nPerCount 2 gives "5/5" (integer division). Otherwise
        // curShowVal is shown in green over that same total.
        if (MSAList.nCurVal >= MSAList.nFinalVal )
        {
            state.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(MBackAct.aStateID),
                                        "[ff0000]" + MSAList.nFinalVal / MSAList.nPerCount + "/"
                                        + MSAList.nFinalVal / MSAList.nPerCount + "[-]");
        }
        else
        {
            state.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(MBackAct.aStateID),
                                        "[96ff00]" + MSAList.curShowVal + "/"
                                        + MSAList.nFinalVal / MSAList.nPerCount + "[-]");
        }
      
        // Plain "3/5" while curSWVal is below nPerCount; red "[ff0000]5/5[-]" once it reaches or
        // passes it.
        if (MSAList.curSWVal < MSAList.nPerCount)
        {
            count.text = MSAList.curSWVal.ToString() + "/" + MSAList.nPerCount.ToString();
        }
        else
        {
            count.text = string.Format("[ff0000]" + MSAList.curSWVal + "/" + MSAList.nPerCount + "[-]");
        }
        goWay = MBackAct.goWay;
        gameObject.SetActive(true);
    }

    public void _OnClick()
    {
        // ActiveId stays 0 until a SetData finds a config, so a click before that changes nothing.
        if (ActiveId > 0)
        {
            UIThesaurus.wantShowActID = ActiveId;
        }
    }

    public void _GoWay()
    {
        if(goWay != null)
        {
            goWay.GoWay();
            // The UIGameActive window is closed only after goWay.GoWay() runs, and only when a
            // target was stored.
            UnitySingleton<UIManager>.Instance.CloseWindowByID(UI_ID_NAME.UIGameActive);
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
