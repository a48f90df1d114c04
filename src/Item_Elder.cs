/*
 * Shows one elder as a list entry. SetData derives a state: 2 when unlocked, 1 while the unlock
 * quest is in progress, 0 otherwise. It then fills the name, source map, icon and state text,
 * marks the selection and red tip, and decides the lock overlay. RefreshState then replaces the
 * state text for type 4 entries. UIElderScrolls.NewElderID and BookCanUpList feed the lock and the
 * red tip, and clicking writes this ID to UIElderScrolls.WantShowElderID.
 */
using UnityEngine;

public class Item_Elder : MonoBehaviour {

    UILabel labAliasName;
    UILabel labFrom;
    UILabel labstate;
    UISprite sprIcon;
    GameObject objCheck;
    GameObject objRed;
    GameObject objLock;
    /// <summary>
    /// Zero until SetData runs. CheckMe, UpdateLock and OnClick compare against it, and OnClick
    /// ignores zero.
    /// </summary>
    uint ElderID;
    private bool bInit = false;
    ElderInfo currEI = null;

    void InitComponent()
    {
        if (bInit) return;
        bInit = true;
        labAliasName = transform.FindChild("LabAliasName").GetComponent<UILabel>();
        labFrom = transform.FindChild("LabFrom").GetComponent<UILabel>();
        labstate = transform.FindChild("LabState").GetComponent<UILabel>();
        sprIcon = transform.FindChild("sprIcon").GetComponent<UISprite>();
        objCheck = transform.FindChild("Check").gameObject;
        objRed = transform.FindChild("RedTip").gameObject;
        objLock = transform.FindChild("unlock").gameObject;
    }

    public void CheckMe(uint cID)
    {
        InitComponent();
        objCheck.SetActive(cID == ElderID);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void SetData(ElderInfo ei, uint curSHowID)
    {
        InitComponent();
        if(ei == null)
        {
            // A null info leaves the entry as it was, including its active state.
            return;
        }
        currEI = ei;
        int nState = 0;
        if(UnitySingleton<PlayerManager>.Instance.MainPlayer.GetElderIsOpen((int)ei.ElderID))
        {
            //已解锁
            nState = 2;
        }
        else
        {
            //探索中
            if(UnitySingleton<QuestManager>.Instance.GetQuestState(ei.BookDoingQID , ei.BookDoingQGID) == EQuestState.QUEST_STATE_DOING)
            {
                nState = 1;
            }
        }

        labFrom.text = UnitySingleton<DataManager>.Instance.GetString(ei.EMapNameIndex);
        labAliasName.text = UnitySingleton<DataManager>.Instance.GetString(ei.ElderNameIndex);
        labstate.text =nState == 0 ? string.Empty :nState == 1 ?  UnitySingleton<DataManager>.Instance.GetString(501038) : UnitySingleton<DataManager>.Instance.GetString(501037);
        sprIcon.spriteName = ei.BIconName;

        ElderID = ei.ElderID;
        CheckMe(curSHowID);
        RefreshRedTip();
        gameObject.SetActive(true);
        // The lock shows while the elder is not unlocked, and also for the elder flagged as newly
        // unlocked until UpdateLock clears it.
        objLock.SetActive(nState != 2 || (UIElderScrolls.NewElderID == ElderID && ElderID != 0));

        //特殊处理撒娇
        if (nState == 2 && ei.SpecialSkillID == 50001)
        {
            // For this special skill, a VIP real level of 4 or more returns here, keeping the
            // normal state text and skipping RefreshState; below 4, the state text is replaced.
            if (MyVip.VipRealLV >= 4)
            {
                return;
            }
            labstate.text = UnitySingleton<DataManager>.Instance.GetString(900051);
        }

        //更换标签
        RefreshState();
    }

    public void RefreshState()
    {
        if (currEI == null) return;
        if (currEI.ElderType != 4) return;

        InitComponent();
        //判断时间是否为新
        
        if (!UnitySingleton<PlayerManager>.Instance.MainPlayer.GetElderIsOpen((int)currEI.ElderID))
        {
            int now = 0;
            System.DateTime t =  Helper.GetServerUTCTime();
            // Year times 100 plus month orders values by year, then month. Comparing with
            // ElderTime as equal, later or earlier picks one of three texts.
            now = t.Year * 100 + t.Month;
            if (currEI.ElderTime == now)
            {
                labstate.text = UnitySingleton<DataManager>.Instance.GetString(532064);
            }
            else if (currEI.ElderTime > now)
            {
                labstate.text = UnitySingleton<DataManager>.Instance.GetString(532068);
            }
            else
            {
                labstate.text = UnitySingleton<DataManager>.Instance.GetString(532063);
            }
        }
        else
        {
            labstate.text = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetElderIsEquip((int)currEI.ElderID)?
                UnitySingleton<DataManager>.Instance.GetString(532069) : UnitySingleton<DataManager>.Instance.GetString(532070);
        }
    }

    public void RefreshRedTip()
    {
        InitComponent();
        if (currEI == null)
        {
            objRed.SetActive(false);
            return;
        }
        if (currEI.ElderType == 4)
        {
            objRed.SetActive(false);
        }
        else
        {
            // Other types show the red tip only when the elder ID is in
            // UIElderScrolls.BookCanUpList; type 4 never shows it.
            objRed.SetActive(UIElderScrolls.BookCanUpList.Contains(ElderID));
        }
    }

    public bool UpdateLock(uint id)
    {
        InitComponent();
        // Clears the lock only on the entry whose ID matches and reports that match; ID zero never
        // matches.
        if (ElderID != 0 && id == ElderID)
        {
            objLock.SetActive(false);
            return true;
        }
        return false;
    }

    void OnClick()
    {
        if (ElderID > 0)
        {
            UIElderScrolls.WantShowElderID = ElderID;
        }
    }
}
