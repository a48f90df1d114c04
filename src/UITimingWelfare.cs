/*
 * Shows one of two timed activity rewards, type 1 or type 2, from the static server message msg.
 * Static helpers scan msg for entries of a type and set the red-tip flags from server UTC time and
 * the player's MonActivity and EveningActivity values. ShowUI finds the widgets once, then SetInfo
 * fills up to five reward slots plus the labels and button for the chosen type. _SendMsg sends
 * MSGC2S_MC_GETACTIVITY for that type unless the stored value is 1, and FixedUpdate re-runs
 * SetInfo when the static IsRefreshUI flag is set.
 */
using UnityEngine;
using System;

public class UITimingWelfare : MonoBehaviour
{
    
    private bool bInit;
    private UILabel labName;
    private UILabel labTime;
    private UILabel labState;
    private UILabel labBtn;
    private UISprite sprBtnBG;
    
    /// <summary>
    /// Five reward slots, matching the five child items Init finds and the five goods records
    /// SetInfo reads per entry.
    /// </summary>
    Item_Good[] myGoods = new Item_Good[5];
    public static MSGS2C_MC_REFRESH_GETACTIVITY msg = null;
    public static bool IsRefreshUI = false;
    /// <summary>
    /// Player value for the shown type as read in SetInfo, -1 until then; a value of 1 blocks
    /// _SendMsg.
    /// </summary>
    int num = -1;
    int type = 0;

    public static bool HaveRedTipM = false;
    public static bool HaveRedTipN = false;

    /// <summary>
    /// Returns false when msg is null; scans only the first msg.num entries for type 1.
    /// </summary>
    public static bool GetMsgHaveOneType()
    {
        if (null != msg)
        {
            for (int i = 0; i < msg.num; i++)
            {
                if (1 == msg.data[i].type)
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same scan as GetMsgHaveOneType, for type 2.
    /// </summary>
    public static bool GetMsgHaveTwoType()
    {
        if (null != msg)
        {
            for (int i = 0; i < msg.num; i++)
            {
                if (2 == msg.data[i].type)
                    return true;
            }
        }
        return false;
    }

    private void Init()
    {
        if (bInit)
            return;

        bInit = true;
        labName = transform.FindChild("Lab_Name").GetComponent<UILabel>();
        labTime = transform.FindChild("Lab_Time").GetComponent<UILabel>();
        labState = transform.FindChild("Lab_State").GetComponent<UILabel>();
        labBtn = transform.FindChild("Btn_OK/Lab").GetComponent<UILabel>();
        for (int i = 0; i < 5; i++)
		{
			myGoods[i] = transform.FindChild("objAllGoods/Item_Wel" + (1+i)).GetComponent<Item_Good>();
		}
        sprBtnBG = transform.FindChild("Btn_OK/bg").GetComponent<UISprite>();
    }

    /// <summary>
    /// Both flags are cleared first so they stay false without a message. Type 1 sets HaveRedTipM
    /// only while MonActivity is 0 and the server UTC day is Monday; type 2 sets HaveRedTipN only
    /// while EveningActivity is 0 and the UTC hour is 19, 20 or 21.
    /// </summary>
    public static void CheckRed()
    {
        HaveRedTipM = false;
        HaveRedTipN = false;

        if (null == msg)
            return;

        int numM = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("MonActivity");
        int numN = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("EveningActivity");

        for (int i = 0; i < msg.num; i++)
        {
            if (0 == numM)
            {
                if (1 == msg.data[i].type)
                {
                    
                    System.DateTime nServerTime = Helper.GetServerUTCTime();
                    if (nServerTime.DayOfWeek == DayOfWeek.Monday)
                    {
                        HaveRedTipM = true;
                    }
                }
            }
            if (0 == numN)
            {
                if (2 == msg.data[i].type)
                {

                    System.DateTime nServerTime = Helper.GetServerUTCTime();
                    if (nServerTime.Hour >= 19 && nServerTime.Hour < 22)
                    {
                        HaveRedTipN = true;
                    }
                }
            }
        }
    }

    public void ShowUI(int tp)
    {
        Init();
        // The type is stored so _SendMsg and the IsRefreshUI refresh use the same one later.
        type = tp;
        SetInfo(type);
        gameObject.SetActive(true);
    }

    private void SetInfo(int myType)
    {
        // Nothing is filled without a message or with type 0.
        if (null == msg || 0 == myType)
        {
            Hide();
            return;
        }

        for (int i = 0; i < msg.num; i++)
        {
            if (msg.data[i].type == myType)
            {
                for (int j = 0; j < 5; j++)
                {
                    // A goods index of 0 hides that slot; each matching entry must carry at least
                    // five goods records.
                    if (msg.data[i].data[j].nGoodsIndex != 0)
                    {
                        myGoods[j].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(msg.data[i].data[j].nGoodsIndex), msg.data[i].data[j].nGoodsNum, false);
                    }
                    else
                     myGoods[j].gameObject.SetActive(false);
                }
            }
        }

        // Types other than 1 and 2 leave num and the labels unchanged.
        if (1 == myType)
        {
            num = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("MonActivity");
            labName.text = UnitySingleton<DataManager>.Instance.GetString(900368);
            labTime.text = UnitySingleton<DataManager>.Instance.GetString(900370);
            labState.text = UnitySingleton<DataManager>.Instance.GetString(900371);
        }
        else if (2 == myType)
        {
            num = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("EveningActivity");
            labName.text = UnitySingleton<DataManager>.Instance.GetString(900369);
            labTime.text = UnitySingleton<DataManager>.Instance.GetString(900372);
            labState.text = UnitySingleton<DataManager>.Instance.GetString(900373);
        }

        // Only 1 and 0 set the button look; other values, such as the initial -1, leave it as it
        // was.
        if (1 == num)
        {
            sprBtnBG.spriteName = "button_26";
            labBtn.text = UnitySingleton<DataManager>.Instance.GetString(900376);
        }
        if (0 == num)
        {
            sprBtnBG.spriteName = "button_24";
            labBtn.text = UnitySingleton<DataManager>.Instance.GetString(100223);
        }
    }

    public void _SendMsg()
    {
        // With num 1 only the tip is shown; any other value sends the request with the stored
        // type.
        if(1== num)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(900374));
            return;
        }
				MSGC2S_MC_GETACTIVITY res = new MSGC2S_MC_GETACTIVITY();
				res.type = type;
				UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(res));
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    void FixedUpdate()
    {
        if (IsRefreshUI)
        {
            // Cleared before refreshing so one request causes one SetInfo call.
            IsRefreshUI = false;
            SetInfo(type);
        }
    }
}
