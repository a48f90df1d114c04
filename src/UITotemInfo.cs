/*
 * Fills a rune detail panel for one owned rune and turns an upgrade click into either a server
 * request or a tip. SetData reads the rune from the main player and writes its name, icon, current
 * and next-level effects, and the currency-over-cost text. It also records in ErrorType whether an
 * upgrade is possible. TryUpRune later acts on that code and on myRuneID.
 */
using UnityEngine;


public class UITotemInfo : MonoBehaviour {
    private UISprite sprRune;
    private UILabel labRuneName;
    private UILabel labCurAffect;
    private UILabel labCurAffect2;
    private UILabel labNextAffect;
    private UILabel labUpCost;
    private int myRuneID = 0;
    /// <summary>
    /// 0 means an upgrade is allowed, 1 means the EML_RUNESS currency is below nextExp, and 2 means
    /// nextExp is 0, so the rune has no next level.
    /// </summary>
    private int ErrorType = 0;

    private bool bInit = false;



    private void InitComponent()
    {
        if (bInit)
        {
            return;
        }

        bInit = true;

        sprRune = transform.FindChild("SprIcon").GetComponent<UISprite>();
        labUpCost = transform.FindChild("LabExp").GetComponent<UILabel>();
        labCurAffect = transform.FindChild("LabCurAffect").GetComponent<UILabel>();
        labCurAffect2 = transform.FindChild("LabCurAffect2").GetComponent<UILabel>();
        labNextAffect = transform.FindChild("LabNextAffect").GetComponent<UILabel>();
        labRuneName = transform.FindChild("LabInfo").GetComponent<UILabel>();
    }

    public void SetData(int RuneID)
    {
        InitComponent();
        ErrorType = 0;

        gameObject.SetActive(true);
        MyTotemRuneInfo myInfo = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetRuneByID(RuneID);
        if (myInfo == null)
        {
            return;
        }
        myRuneID = RuneID;

        TotemRuneInfo info = UnitySingleton<DataManager>.Instance.GetTotemRuneByIndex(myInfo.TotemRuneIndex);


        // Hidden first so it stays hidden when the next level has no record.
        labNextAffect.gameObject.SetActive(false);

        labRuneName.text = info.GetName() + "LV." + myInfo.TotemRuneLevel;
        sprRune.spriteName = info.iconName;
        RuneLevelInfo curLevelInfo = info.GetRuneLevelInfo(myInfo.TotemRuneLevel);
        if (curLevelInfo == null)
        {
            return;
        }

        string showStr = string.Empty;
        // Joins one formatted line per property of the current level, with newlines only between
        // entries.
        for (int i = 0; i < curLevelInfo.proList.Count; ++i)
        {
            if (!string.IsNullOrEmpty(showStr))
            {
                showStr += "\n";
            }
            showStr += UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(
                curLevelInfo.proList[i].Type, curLevelInfo.proList[i].Value);
        }
        labCurAffect.text = showStr;
        labCurAffect2.text = labCurAffect.text;
        uint totalExp = GameCurrency.GetCurrency(EMoneyList.EML_RUNESS);

        // A nextExp of 0 marks the top level, so the cost shows as the currency over 0.
        if (curLevelInfo.nextExp == 0)
        {
            labNextAffect.gameObject.SetActive(false);
            labUpCost.text = totalExp + "/0";
            ErrorType = 2;
        }
        else
        {
            RuneLevelInfo nextLevelInfo = info.GetRuneLevelInfo(myInfo.TotemRuneLevel + 1);
            if (nextLevelInfo != null)
            {
                labNextAffect.gameObject.SetActive(true);

                string nextShow = string.Empty;
                for (int i = 0; i < curLevelInfo.proList.Count; ++i)
                {
                    if (!string.IsNullOrEmpty(nextShow))
                    {
                        nextShow += "\n";
                    }
                    nextShow += UnitySingleton<DataManager>.Instance.GetAddtionProValue(
                        nextLevelInfo.proList[i].Type, nextLevelInfo.proList[i].Value, 1);
                }
                labNextAffect.text = nextShow;
            }

            // Colours use NGUI label markup, red when the currency is short and green otherwise.
            // For example, 120 currency against 300 gives ErrorType 1 and "[ff0000]120[-]/300".
            ErrorType = totalExp < curLevelInfo.nextExp ? 1 : 0;
            if (ErrorType == 1)
            {
				labUpCost.text = "[ff0000]" + totalExp + "[-]" + "/" + curLevelInfo.nextExp;
            }
            else
            {
				labUpCost.text = "[00ff00]" + totalExp + "[-]" +"/" + curLevelInfo.nextExp;
            }
        }
    }

    /// <summary>
    /// Only ErrorType 0 sends MSGC2S_RUNE_UPGRADE with myRuneID; nothing here updates the labels,
    /// and the other codes show a tip string instead.
    /// </summary>
    public void TryUpRune() 
    {
        switch (ErrorType) 
        {
            case 0:
                MSGC2S_RUNE_UPGRADE msg = new MSGC2S_RUNE_UPGRADE();
                msg.nID = myRuneID;
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                break;
            case 1:
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System,
                    UnitySingleton<DataManager>.Instance.GetString(501565));
                break;
            case 2:
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System,
                    UnitySingleton<DataManager>.Instance.GetString(501564));
                break;
        }
    }

    public void Hide() 
    {
        ErrorType = 0;
        gameObject.SetActive(false);
    }

}
