/*
 * Shows server activity buffs passed in by the caller. Each Item_QMBuffShow row shows one buff and
 * counts down to its endTime. UIQMBuffSHow has four fixed rows and, on Show, sends a red-point
 * close message. A list longer than four is scrolled by the wrap through OnInitializeItem; a
 * shorter one is laid out directly with the rest of the rows hidden. CheckRed sets a static
 * red-tip flag from the player's data.
 */
using System.Collections.Generic;
using UnityEngine;

public class Item_QMBuffShow : MonoBehaviour
{

    private UISprite sprIcon;
    private UILabel labTime;
    private UILabel labDesc;
    private UILabel labName;
    private bool bInit;

    private int lastTime = 0;
    private float time = 0;

    void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        sprIcon = transform.FindChild("sprIcon").GetComponent<UISprite>();
        labTime = transform.FindChild("labTime").GetComponent<UILabel>();
        labDesc = transform.FindChild("labDesc").GetComponent<UILabel>();
        labName = transform.FindChild("labName").GetComponent<UILabel>();
    }

    public void Hide()
    {
        time = 0;
        lastTime = 0;
        gameObject.SetActive(false);
    }

    public void SetData(ServerActiveBuffInfo bInfo)
    {
        InitComponent();
        // Level 1 is always used, and the buff's values come from the server message instead.
        BuffLevel BL = UnitySingleton<DataManager>.Instance.GetBuffData(bInfo.buffID).GetLevel(1);
        time = 0;
        lastTime = 0;
        if (BL != null)
        {
            // If endTime has already passed, lastTime is zero or negative and Update never ticks.
            lastTime = (int)(bInfo.endTime - Global.ServerTimeForSecond);
             
            gameObject.SetActive(true);
            sprIcon.spriteName = BL.IconName;
            labDesc.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(BL.DescriptionID), bInfo.value1, bInfo.value2, bInfo.value3);
            labName.text = UnitySingleton<DataManager>.Instance.GetString(BL.NameID);
            labTime.text = Helper.TimeToString(lastTime);
        }
        else
        {
            Hide();
        }

    }

    void UpdateTime()
    {
        labTime.text = Helper.TimeToString(lastTime);
    }

    void Update()
    {
        if (lastTime <= 0)
            return;
        if (time >= 1)
        {
            time = 0;
            lastTime -= 1;
            UpdateTime();
        }
        time += Time.deltaTime;
    }
}

public class UIQMBuffSHow : MonoBehaviour {

    private bool bInit;
    private UIScrollView panelView;
    private UIMyWrapContent myWrap;
    private UIPanel uiPanel;
    private SpringPanel springP;

    private List<ServerActiveBuffInfo> showList = new List<ServerActiveBuffInfo>();
    private Item_QMBuffShow[] items = new Item_QMBuffShow[MaxItemNum];
    private const int MaxItemNum = 4;

    public static bool HaveRedTip;
    public static bool haveActiveShow = false;

    public static void CheckRed()
    {
        HaveRedTip = false;
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
        {
            return;
        }
        // The red tip shows while the player's REDP_ATYBUF value is 0.
        HaveRedTip = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("REDP_ATYBUF") == 0;
    }
    void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;

        uiPanel = transform.FindChild("Panel").GetComponent<UIPanel>();
        myWrap = uiPanel.GetComponent<UIMyWrapContent>();
        panelView = uiPanel.GetComponent<UIScrollView>();
        springP = uiPanel.GetComponent<SpringPanel>();
        for (int i = 0; i < MaxItemNum; ++i)
        {
            items[i] = uiPanel.transform.FindChild("Item_Buff"+(i+1)).GetComponent<Item_QMBuffShow>();
        }
         
        myWrap.InitThis();
        myWrap.onInitializeItem = OnInitializeItem;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Show(List<ServerActiveBuffInfo> mylist)
    {
        gameObject.SetActive(true);
        InitComponent();
        // Sends red-point id 2 each time the panel opens.
        _SendRedClose();
        // Keeps the caller's list reference, so later changes to that list show up the next time
        // rows are filled.
        showList = mylist;
        ShowUIListData();
    }

    void _SendRedClose()
    {
        MSGC2S_MISC_CLIENT_REDPOINT msg = new MSGC2S_MISC_CLIENT_REDPOINT();
        msg.nID = 2;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }

    void ShowUIListData()
    {
        // With six entries, the wrap range is 0 to -5, and the first four rows are filled and
        // stacked itemSize apart.
        if (showList.Count > MaxItemNum)
        {
            myWrap.maxIndex = 0;
            myWrap.minIndex = 1 - showList.Count;
            for (int i = 0; i < MaxItemNum; ++i)
            {
                items[i].gameObject.SetActive(true);
                items[i].SetData(showList[i]);
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
            }
             
            panelView.ResetPosition();
        }
        else
        {
            // With four or fewer entries, rows past the list are hidden, and the panel is moved to
            // a fixed spot with its clip offset cleared.
            myWrap.minIndex = 1 - showList.Count;
             
            for (int i = 0; i < MaxItemNum; ++i)
            {
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
                if (i >= showList.Count)
                {
                    items[i].Hide();
                }
                else
                {
                    items[i].SetData(showList[i]);
                }
            }
            springP.enabled = false;
            uiPanel.transform.localPosition = new Vector3(44, -206);
            uiPanel.clipOffset = Vector2.zero;
            panelView.ResetPosition();
        }
    }

    private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // Skipped for short lists or before init, so the fixed layout from ShowUIListData is not
        // overwritten.
        if (showList.Count < MaxItemNum + 1 || !bInit)
        {
            return;
        }

        if (go.name.StartsWith("Item_Buff"))
        {
            int v = 0;
            // Row names are one-based, so Item_Buff3 gives v 3 and slot items[2].
            int.TryParse(go.name.Replace("Item_Buff", string.Empty), out v);

            // A positive realIndex is above the first entry, so that row is hidden.
            if (realIndex > 0)
            {
                items[v - 1].gameObject.SetActive(false);
                return;
            }
            // For example, realIndex -5 shows showList[5] when the list has more than five
            // entries.
            int i = Mathf.Abs(realIndex);
            if (showList.Count > i)
            {
                items[v - 1].SetData(showList[i]);
            }
        }
    }
}
