/*
 * Runs the online-reward panel. It counts the player's online seconds up once per second and keeps
 * a countdown label to the next unreached reward threshold. It lays out five pooled slot views in
 * a row 260 units apart. With five or fewer entries each slot gets its data directly. With more
 * entries the wrap component recycles the five slots and feeds them through OnInitializeItem.
 * Server data arrives through the static onlineMsg, and claim confirmations arrive through the
 * static getRewradIndex, which is polled every fixed update.
 */
using System;
using UnityEngine;

public class UIOnlineWelfare : MonoBehaviour
{
    /// <summary>
    /// Latest reward list from the server. ShowUIData and the timer read it without a null check,
    /// so it must be set before Show is called.
    /// </summary>
    public static MSGS2C_MISC_ONLINEREWARDINFO onlineMsg;

    /// <summary>
    /// Threshold of a claim the server has just confirmed, or 0 when there is none. It is consumed
    /// and cleared by _updateTime.
    /// </summary>
    public static int getRewradIndex;

    private Item_OnlineR[] Items = new Item_OnlineR[5];

    private UIScrollView panelView;

    private SpringPanel sprPanel;

    private UIMyWrapContent myWrap;

    private bool bInit;

    private bool bRefreshData;

    private UILabel labOnlineTime;

    private UILabel labNextTime;

    private UILabel labDesc;

    /// <summary>
    /// Time left, in seconds, until the next one-second tick of the online and countdown timers.
    /// </summary>
    private float useTime = 1f;

    private int OnlineTime;

    private int NextRTime;

    private bool bTimeGo;

    private string strKeepBase = string.Empty;

    private string strOnlineBase = string.Empty;

    public static bool HaveRedTip;

    /// <summary>
    /// Becomes false once every threshold lies behind the online time. This stops further searches
    /// until the next ShowUIData.
    /// </summary>
    private bool HaveNextRward = true;

    public void Show()
    {
        base.gameObject.SetActive(true);
        InitComoponent();
        ShowUIData();
    }

    /// <summary>
    /// Sets HaveRedTip when the feature is unlocked and at least one entry has state 0 with a
    /// threshold already reached. Any missing piece leaves the flag false.
    /// </summary>
    public static void CheckHaveReward()
    {
        HaveRedTip = false;
        if (onlineMsg != null)
        {
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null)
            {
                if (UnitySingleton<DataManager>.Instance.FunctionCanUse(58, false))
                {
                    int intData = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("OnlineRewardTime_Day");
                    for (int i = 0; i < onlineMsg.showList.Count; i++)
                    {
                        if (onlineMsg.showList[i].nState == 0 && intData >= onlineMsg.showList[i].uTime)
                        {
                            HaveRedTip = true;
                            break;
                        }
                    }
                }
            }
        }
    }

    private void InitComoponent()
    {
        if (!bInit)
        {
            bInit = true;
            panelView = base.transform.FindChild("PanelReward").GetComponent<UIScrollView>();
            myWrap = panelView.GetComponent<UIMyWrapContent>();
            myWrap.onInitializeItem = OnInitializeItem;
            labOnlineTime = base.transform.FindChild("Label_NowIn").GetComponent<UILabel>();
            labNextTime = base.transform.FindChild("Label_KeepT").GetComponent<UILabel>();
            // Expects child objects named Item_OnlineR1 to Item_OnlineR5 under the wrap content.
            for (int rowIndex = 0; rowIndex < 5; rowIndex++)
            {
                Items[rowIndex] = myWrap.transform.FindChild("Item_OnlineR" + (rowIndex + 1)).GetComponent<Item_OnlineR>();
            }
            labDesc = base.transform.FindChild("labdesc").GetComponent<UILabel>();
        }
    }

    private void FixedUpdate()
    {
        if (bRefreshData)
        {
            // Forced here in the frame after ShowUIData sets bRefreshData, so the wrap fills the
            // slots once the layout has been reset.
            myWrap.WrapContentForce();
            bRefreshData = false;
        }
        _updateTime();
    }

    private void FindNextRewardTime()
    {
        if (HaveNextRward)
        {
            NextRTime = -1;
            // Takes the first entry in list order whose threshold is still ahead. Example: 450
            // seconds online with thresholds 300 and 600 gives -150 on the second entry, so
            // NextRTime becomes 150.
            for (int rewardIndex = 0; rewardIndex < onlineMsg.showList.Count; rewardIndex++)
            {
                int secondsPast = OnlineTime - (int)onlineMsg.showList[rewardIndex].uTime;
                if (secondsPast < 0)
                {
                    NextRTime = Mathf.Abs(secondsPast);
                    break;
                }
            }
            if (NextRTime == -1)
            {
                HaveNextRward = false;
                labNextTime.text = string.Empty;
            }
            else
            {
                labNextTime.text = string.Format(strKeepBase, MySingleton<Helper>.Instance.SetLastTimeShow(NextRTime));
            }
        }
    }

    private void _updateTime()
    {
        if (bTimeGo)
        {
            useTime -= Time.deltaTime;
            // The small tolerance absorbs float drift. The timer resets to a full second and drops
            // any overshoot instead of carrying it over.
            if (useTime <= 0.01f)
            {
                useTime = 1f;
                OnlineTime++;
                if (HaveNextRward)
                {
                    NextRTime--;
                    // The countdown has passed a threshold, so the next one is searched for from
                    // the current online time.
                    if (NextRTime < 0)
                    {
                        FindNextRewardTime();
                    }
                    else
                    {
                        labNextTime.text = string.Format(strKeepBase, MySingleton<Helper>.Instance.SetLastTimeShow(NextRTime));
                    }
                }
                labOnlineTime.text = string.Format(strOnlineBase, MySingleton<Helper>.Instance.SetLastTimeShow(OnlineTime));
                for (int i = 0; i < 5; i++)
                {
                    Items[i].UpdateTime();
                }
            }
        }
        // Checked outside the bTimeGo block, so a confirmation is still applied and cleared while
        // the timer is stopped.
        if (getRewradIndex > 0)
        {
            RewardIsGet(getRewradIndex);
            getRewradIndex = 0;
        }
    }

    private void RewardIsGet(int utime)
    {
        for (int i = 0; i < 5; i++)
        {
            Items[i].RewradIsGet(utime);
        }
    }

    private void ShowUIData()
    {
        // The server's stored online seconds for the day seed the local counter, which then
        // advances on its own.
        OnlineTime = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("OnlineRewardTime_Day");
        strKeepBase = UnitySingleton<DataManager>.Instance.GetString(102018);
        strOnlineBase = UnitySingleton<DataManager>.Instance.GetString(102019);
        HaveNextRward = true;
        FindNextRewardTime();
        labOnlineTime.text = string.Format(strOnlineBase, MySingleton<Helper>.Instance.SetLastTimeShow(OnlineTime));
        labDesc.text = onlineMsg.desc;
        useTime = 1f;
        bTimeGo = true;
        // The wrap uses the full list range, while only five slot objects exist.
        myWrap.maxIndex = onlineMsg.showList.Count - 1;
        myWrap.minIndex = 0;
        // With more than five entries the slots are only positioned here. Their data comes through
        // OnInitializeItem after the forced wrap in the next FixedUpdate.
        if (onlineMsg.showList.Count > 5)
        {
            for (int i = 0; i < 5; i++)
            {
                Items[i].gameObject.SetActive(true);
                Items[i].transform.localPosition = new Vector3(260 * i, 0f, 0f);
            }
            panelView.ResetPosition();
            myWrap.enabled = true;
            bRefreshData = true;
        }
        else
        {
            // With five or fewer entries each slot maps directly to one entry, and unused slots
            // are hidden.
            for (int rowIndex = 0; rowIndex < 5; rowIndex++)
            {
                if (rowIndex >= onlineMsg.showList.Count)
                {
                    Items[rowIndex].gameObject.SetActive(false);
                }
                else
                {
                    Items[rowIndex].gameObject.SetActive(true);
                    Items[rowIndex].SetData(onlineMsg.showList[rowIndex], OnlineTime);
                    Items[rowIndex].transform.localPosition = new Vector3(260 * rowIndex, 0f, 0f);
                }
            }
        }
        // The spring panel is disabled so that a leftover scroll animation does not move the view
        // away from the reset position below.
        if (sprPanel == null)
        {
            sprPanel = panelView.GetComponent<SpringPanel>();
        }
        if (sprPanel != null)
        {
            sprPanel.enabled = false;
        }
        panelView.transform.localPosition = new Vector3(-392f, -146f, 0f);
        panelView.GetComponent<UIPanel>().clipOffset = new Vector2(0f, 0f);
    }

    private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // Matches the more-than-five branch of ShowUIData. With fewer entries the callback ignores
        // wrap events.
        if (onlineMsg.showList.Count >= 6)
        {
            if (go.name.StartsWith("Item_OnlineR"))
            {
                int rowNumber = 0;
                // The slot number comes from the object name. For example, "Item_OnlineR3" parses
                // to 3 and selects Items[2].
                int.TryParse(go.name.Replace("Item_OnlineR", string.Empty), out rowNumber);
                // A negative real index falls outside the list, so the slot is hidden.
                if (realIndex < 0)
                {
                    Items[rowNumber - 1].gameObject.SetActive(false);
                }
                else
                {
                    Items[rowNumber - 1].SetData(onlineMsg.showList[realIndex], OnlineTime);
                }
            }
        }
    }

    public void Hide()
    {
        bTimeGo = false;
        base.gameObject.SetActive(false);
    }
}
