/*
 * Shows the settlement after offline play from the static resultMsg. It lays out offline and used
 * time, the level before and after, total experience, deaths, revive costs and picked-up equipment
 * in two UITables. Show closes at once when there is no message. When the main player's
 * AncientRank hot key is 0, it sets the key and starts guide step 1243. Buttons open fight
 * settings, the back-system activity page or mail. Hide clears resultMsg, so each message is
 * displayed once.
 */
using System;
using UnityEngine;

public class UIOfflineResult : UIWindow
{
    public static MSGS2C_SETTLEMENTOFFLINEAF resultMsg;

    bool bInit = false;
    UITable tabInfo;
    UILabel labOffTime;
    UILabel labLv;
    UILabel labNextLv;
    UILabel labExp;
    UILabel labDeath;
    UILabel labAliveGost;
    GameObject objFoe;
    GameObject objClose;
    GameObject objBack;
    UITable tabEquip;
    UILabel labOrang;
    UILabel labPurple;
    void InitComponent()
    {
        if (bInit) { return; }
        bInit = true;
        tabInfo = transform.FindChild("Tab").GetComponent<UITable>();
        labOffTime = tabInfo.transform.FindChild("LabelTime").GetComponent<UILabel>();
        labLv = tabInfo.transform.FindChild("LabelLevel").GetComponent<UILabel>();
        labNextLv = labLv.transform.FindChild("LabNextLv").GetComponent<UILabel>();
        labExp = tabInfo.transform.FindChild("LabelExp").GetComponent<UILabel>();
        labDeath = tabInfo.transform.FindChild("LabelDeath").GetComponent<UILabel>();
        labAliveGost = tabInfo.transform.FindChild("LabelAliveCost").GetComponent<UILabel>();

        tabEquip = transform.FindChild("Tab2").GetComponent<UITable>();
        labOrang = tabEquip.transform.FindChild("LabelGetOrange").GetComponent<UILabel>();
        labPurple = tabEquip.transform.FindChild("LabelGetPurple").GetComponent<UILabel>();
        objFoe = transform.FindChild("Btn_Foe").gameObject;
        objClose = this.transform.FindChild("Btn_Close").gameObject;
        objBack = this.transform.FindChild("Btn_BackSystem").gameObject;
    }

    public override void Show()
    {
        // base.Show runs before the null check, so an empty result opens and then hides the
        // window.
        base.Show();
        if (resultMsg == null)
        {
            Hide();
            return;
        }

        SetUIData();

        // 进入远古神殿 
        if (PlayerManager.Instance.MainPlayer != null)
        {
            // A zero hot key triggers sending 1 for that key and starting guide step 1243.
            if (PlayerManager.Instance.MainPlayer.HotKey[HotkeyType.AncientRank] == 0)
            {
                PlayerManager.SendSetKey(HotkeyType.AncientRank, 1);
                UIManager.Instance.OnGuideIndex(1243);
            }
        }
    }

    void SetUIData()
    {
        InitComponent();
        labOffTime.text = string.Format(DataManager.Instance.GetString(500110), MySingleton<Helper>.Instance.SetHourTimeShow(resultMsg._costaf_time),
            MySingleton<Helper>.Instance.SetHourTimeShow(resultMsg._offlineaf_time));
        labNextLv.gameObject.SetActive(resultMsg._levelup > 0);

        if (resultMsg._levelup > 0)
        {
            // The starting level is the current level minus the levels gained: playerlevel 50 with
            // levelup 3 shows 47, then 50. The next-level label sits 40 units right of the printed
            // width of the first.
            labLv.text = Helper.GetGameLevelCNShow(resultMsg._playerlevel - resultMsg._levelup);
            labNextLv.text = Helper.GetGameLevelCNShow(resultMsg._playerlevel);
            labNextLv.transform.localPosition = new Vector3(labLv.printedSize.x + 40, 0);
        }
        else
        {
            labLv.text = Helper.GetGameLevelCNShow(resultMsg._playerlevel);
        }
        
        labExp.text = Helper.GetNumShowString(resultMsg._totalexp);

        // The start time is converted once and shared by the death and revive texts, which show
        // its date.
        DateTime starTime = Helper.GetUTCTime(resultMsg._starttime);

        SetDeathInfo(starTime);
        SetReliveCost(starTime);
        // repositionNow is set after the children are toggled so the table lays out only the
        // visible lines.
        tabInfo.repositionNow = true;

        SetEquipInfo();
        tabEquip.repositionNow = true;

        // pickinfo[5] decides the button: 0 shows close, and a positive value shows the
        // back-system button.
        objClose.SetActive(resultMsg.pickinfo[5] == 0);
        objBack.SetActive(resultMsg.pickinfo[5] > 0);
        // The foe button appears only after more than one death.
        objFoe.SetActive(resultMsg._dienum >1);
    }

    public void GoFightSet()
    {
        UISysSetting.WantOpenType = 2;
        UIManager.Instance.Open(UI_ID_NAME.UISystemSetting);
    }

    public void GoToBackSystem()
    {
        UIGameActive.wanShowUI = UIGACITVE_TYPE.BACKSYSTEM;
        UIManager.Instance.Open(UI_ID_NAME.UIGameActive);
        Hide();
    }

    public void GoFoe()
    {
        UISocialMail.Open(0, 3, null);
        Hide();
    }

    void SetDeathInfo(DateTime starTime)
    {
        string showStr = string.Empty;
        // Several deaths show the start date and the count. Exactly one death shows the full time
        // of the last death, and killer type 1 picks string 500113 instead of 500112.
        if (resultMsg._dienum > 0)
        {
            // 有死过
            if (resultMsg._dienum > 1)
            {
                // 离线死了不止一次， 显示x号死了y次
                showStr = string.Format(DataManager.Instance.GetString(500111), starTime.ToString("MM-dd"), resultMsg._dienum);
            }
            else
            {
                // 只死了一次，显示死亡时间
                DateTime endTime = Helper.GetUTCTime(resultMsg._lastdietime);
                if (resultMsg._killertype == 1)
                {
                    // 子弹击杀
                    showStr = string.Format(DataManager.Instance.GetString(500113), endTime.ToString("MM-dd HH:mm:ss"));
                }
                else
                {
                    // 其他类型击杀
                    showStr = string.Format(DataManager.Instance.GetString(500112), endTime.ToString("MM-dd HH:mm:ss"));
                }
            }
            labDeath.text = showStr;
            labDeath.gameObject.SetActive(true);
        }
        else
        {
            labDeath.gameObject.SetActive(false);
        }
    }

    void SetReliveCost(DateTime starTime)
    {
        // Coupons and gems have a text each, one line each, joined by a newline only when both
        // appear.
        if (resultMsg._totalcostgem > 0 || resultMsg._totalcostcoupons >0 )
        {
            // The label is cleared first so that the += lines below build the text fresh. The
            // label is hidden when both costs are zero.
            labAliveGost.gameObject.SetActive(true);
            labAliveGost.text = string.Empty;
            if (resultMsg._totalcostcoupons > 0)
            {
                labAliveGost.text += string.Format(DataManager.Instance.GetString(500114), starTime.ToString("MM-dd"), resultMsg._totalcostcoupons);
            }
            if (resultMsg._totalcostgem > 0)
            {
                if (!string.IsNullOrEmpty(labAliveGost.text))
                {
                    labAliveGost.text += "\n";
                }
                labAliveGost.text += string.Format(DataManager.Instance.GetString(500115), starTime.ToString("MM-dd"), resultMsg._totalcostgem);
            }
        }
        else
        {
            labAliveGost.gameObject.SetActive(false);
        }
    }

    void SetEquipInfo()
    {
        // pickinfo[0] is the orange count and pickinfo[1] the purple count. Each label shows only
        // when its count is positive.
        if (resultMsg.pickinfo[0] > 0)
        {
            labOrang.gameObject.SetActive(true);
            labOrang.text = string.Format(DataManager.Instance.GetString(500116), resultMsg.pickinfo[0]);
        }
        else
        {
            labOrang.gameObject.SetActive(false);
        }

        if (resultMsg.pickinfo[1] > 0)
        {
            labPurple.gameObject.SetActive(true);
            labPurple.text = string.Format(DataManager.Instance.GetString(500117), resultMsg.pickinfo[1]);
        }
        else
        {
            labPurple.gameObject.SetActive(false);
        }
        if (resultMsg.pickinfo[2] > 0)
        {
            // The pickinfo[2] text is appended to labPurple, whose visibility is set by
            // pickinfo[1] alone.
            labPurple.text += string.Format(DataManager.Instance.GetString(500118), resultMsg.pickinfo[2]);
            if (resultMsg.pickinfo[3] > 0)
            {
                // The genie notice gets pickinfo[2] and pickinfo[3], and fires only when
                // pickinfo[3] is positive.
                UIGenieEatNotice.SetEatInfo(resultMsg.pickinfo[2], (ulong)resultMsg.pickinfo[3]);
                UnitySingleton<DataManager>.Instance.ShowGenieEatExp();
            }
        }

        // With no orange or purple drops, the orange label is reused to show string 150352.
        if (resultMsg.pickinfo[0] == 0 && resultMsg.pickinfo[1] == 0)
        {
            labOrang.gameObject.SetActive(true);
            labOrang.text = DataManager.Instance.GetString(150352);
        }
    }

    public override void Hide()
    {
        // Clearing the message makes the next Show close unless a new result has been stored.
        resultMsg = null;
        base.Hide();
    }
}
