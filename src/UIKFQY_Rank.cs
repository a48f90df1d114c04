/*
 * Shows the cross-server quiz ranking in a scrolling list that reuses a fixed set of row objects.
 * The static S2C_Response handler stores ranking data for the side panel, the main list or both,
 * and raises flags. The main-list flag is consumed in this window's FixedUpdate, which redraws the
 * player's own rank and the rows. As the list scrolls, UIMyWrapContent calls OnInitializeItem to
 * point each reused row at an entry in rankData.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIKFQY_Rank : UIWindow
{
    /// <summary>
    /// The row container must hold at least this many Item_Player children, because RefreshRankList
    /// indexes rows 0 to 6 directly.
    /// </summary>
    const int RANKlIST_MAX = 7;     //最大显示7个排行榜成员
    bool bInit;                     //是否初始化
    UIKFQY_Rank_Item[] rankItem;    //排行榜成员

    UIScrollView rankPanel_Scroll;
    UIMyWrapContent rankPanel_Wrap;
    UIPanel rankPanel;
    SpringPanel rankPanel_Spring;

    UILabel lab_MyRank; //我的排名
    Transform rank_bg1, rank_bg2, rank_bg3; //排行榜背景

    //-----------------------------------引导面板相关-------------------------------
    public static bool refreshLeftRank = false;                     //引导面板刷新标记
    public static int leftRankLength = 0;                           //引导排行长度
    /// <summary>
    /// Becomes true once main-list data (type 2) has arrived.
    /// </summary>
    public static bool canOpen = false;                             //引导界面是否可以打开
    public static KFQY_Rank_Data[] leftRankData = null;             //引导面板数据

    //-----------------------------------主要界面相关-------------------------------
    List<KFQY_Rank_Data> rankList = new List<KFQY_Rank_Data>();     //排行榜成员信息

    /// <summary>
    /// 0 means unranked and shows the no-rank text.
    /// </summary>
    public static int myRankIndex = 0;                             //我的排名

    static bool refreshRank = false;                                //主界面刷新标记
    static int rankLength = 0;                                      //排行排行长度
    static KFQY_Rank_Data[] rankData = null;                        //主界面数据

    private void Init()
    {
        if (bInit) return;
        bInit = true;
        rankPanel = transform.Find("Panel").GetComponent<UIPanel>();
        rankPanel_Scroll = rankPanel.GetComponent<UIScrollView>();
        rankPanel_Wrap = rankPanel.GetComponent<UIMyWrapContent>();
        rankPanel_Spring = rankPanel.GetComponent<SpringPanel>();

        rankItem = new UIKFQY_Rank_Item[rankPanel_Wrap.transform.childCount];
        for (int i = 0; i < rankItem.Length; i++)
        {
            // Rows are found as Item_Player0, Item_Player1 and so on; OnInitializeItem uses the
            // same number suffix to map a row back to its slot.
            rankItem[i] = rankPanel_Wrap.transform.Find("Item_Player" + i).GetComponent<UIKFQY_Rank_Item>();
        }
        rankPanel_Wrap.onInitializeItem = OnInitializeItem;

        lab_MyRank = transform.Find("Frame/Lab_MyRank").GetComponent<UILabel>();

        rank_bg1 = transform.Find("rank_bg/ba1");
        rank_bg2 = transform.Find("rank_bg/ba2");
        rank_bg3 = transform.Find("rank_bg/ba3");
    }

    public override void Show()
    {
        Init();
        SelfInfoRefresh();
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }
    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Close":
                Hide();
                break;
        }
    }
    private void FixedUpdate()
    {
        if (refreshRank)        //刷新排行榜
        {
            refreshRank = false;
            SelfInfoRefresh();
            RefreshRankList();
        }
    }
    //响应wrapcontent重排
    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (go.name.StartsWith("Item_Player"))
        {
            // The slot comes from the object's name suffix: Item_Player3 is slot 3.
            int idx = 0;
            int.TryParse(go.name.Replace("Item_Player", string.Empty), out idx);
            // The wrap range runs from 0 down to 1 - rankLength, so data indexes arrive negative
            // and are flipped: realIndex -4 shows rankData[4].
            realIndex = Mathf.Abs(realIndex);

            if (rankData != null && realIndex < rankData.Length)
            {
                rankItem[idx].gameObject.SetActive(true);
                KFQY_Rank_Data data = rankData[realIndex];
                rankItem[idx].SetData(data.rank, data.rolename.ToString(), data.occ, data.occstage, data.lucky);
            }
            else
            {
                // Rows past the end of the data, or any row when no data has arrived, are hidden.
                rankItem[idx].gameObject.SetActive(false);
            }
        }
    }
    //刷新排行榜数据
    void RefreshRankList()
    {
        rankList.Clear();
        // Relies on rankLength never exceeding rankData.Length, which holds because S2C_Response
        // always sets the two together.
        for (int i = 0;i < rankLength; i++)
        {
            rankList.Add(rankData[i]);
        }

        rankPanel_Wrap.maxIndex = 0;
        // With 20 entries the wrap range becomes -19 to 0, one index per entry.
        rankPanel_Wrap.minIndex = 1 - rankLength;

        // Rows sit 88 units apart. With more entries than rows, the first seven rows are filled
        // and the wrap content fills in the rest while scrolling; otherwise rows past the data are
        // hidden.
        if (rankList.Count > RANKlIST_MAX)  //判断排名数据是否大于显示最大排名数
        {
            for (int idx = 0; idx < RANKlIST_MAX; idx++)
            {
                 KFQY_Rank_Data data = rankList[idx];
                rankItem[idx].SetData(data.rank, data.rolename.ToString(), data.occ, data.occstage, data.lucky);
                rankItem[idx].transform.localPosition = new Vector3(0, -88 * idx, 0);
            }
        }
        else
        {
            for (int idx = 0; idx < RANKlIST_MAX; idx++)
            {
                rankItem[idx].transform.localPosition = new Vector3(0, -88 * idx, 0);
                if (idx >= rankList.Count)
                {
                    rankItem[idx].Hide();
                    continue;
                }

                KFQY_Rank_Data data = rankList[idx];
                rankItem[idx].SetData(data.rank, data.rolename.ToString(), data.occ, data.occstage, data.lucky);
            }
        }

        rankPanel_Wrap.minIndex = 1 - rankLength;
        rankPanel_Scroll.ResetPosition();
        // The panel position and clip offset are reset to fixed values so the list starts at the
        // top after ResetPosition; WrapContentForce then reassigns the rows.
        rankPanel.transform.localPosition = new Vector3(324, 188, 0);
        rankPanel.clipOffset = new Vector2(-324, -234);
        rankPanel_Wrap.WrapContentForce();
    }

    void SelfInfoRefresh()
    {
        string rank = myRankIndex != 0 ? myRankIndex.ToString() : UnitySingleton<DataManager>.Instance.GetString(150424);//暂无排名
        lab_MyRank.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(540095), rank);
    }

    /// <summary>
    /// 清除数据
    /// </summary>
    public static void DataClear()
    {
        refreshLeftRank = false;
        canOpen = false;
        leftRankData = null;
        myRankIndex = 0;
        refreshRank = false;
        rankData = null;
    }
    //--------------------------------接收--------------------------
    public static void S2C_Response(MSGS2C_MSERVERANSWER_RANKLIST msg)
    {
        // Types 1 and 2 keep the message's array as it is; type 0 with num > 0 fills both lists,
        // each cut to its configured maximum.
        if (msg.type == 1)      //刷左侧边界排行榜
        {
            refreshLeftRank = true;
            leftRankData = msg.data;
            leftRankLength = msg.data.Length;
        }
        else if (msg.type == 2)   //主界面
        {
            canOpen = true;
            refreshRank = true;
            rankData = msg.data;
            rankLength = msg.data.Length;
        }
        else if (msg.type == 0 && msg.num > 0)    //刷左侧边界及主界面排行榜
        {
            refreshLeftRank = true;
            refreshRank = true;
            // The local array hides the static rankLength, so the field is written through the
            // class name. Index 0 is the side-panel limit and index 1 the main-list limit: 50
            // entries with limits 10 and 30 give 10 side rows and 30 main rows.
            int[] rankLength = UnitySingleton<DataManager>.Instance.KFQY_RankLengthSetting();
            leftRankLength = msg.data.Length < rankLength[0] ? msg.data.Length : rankLength[0];
            UIKFQY_Rank.rankLength = msg.data.Length < rankLength[1] ? msg.data.Length : rankLength[1];
            leftRankData = new KFQY_Rank_Data[leftRankLength];
            for (int i = 0; i < leftRankLength; i++)
            {
                leftRankData[i] = msg.data[i];
            }
            rankData = new KFQY_Rank_Data[UIKFQY_Rank.rankLength];
            // Copies only the leading entries, so both arrays hold the top of the same ranking.
            System.Array.Copy(msg.data, rankData, UIKFQY_Rank.rankLength);
        }
    }
}
