/*
 * Shows the cross-server top-100 ranking with the player's own result and season reward, and lets
 * the player pick a past season. ShowBtn builds one selector button per season, marks seasons
 * whose reward is unclaimed, and asks MyKFBattleFieldInfo for the current season's ranking. The
 * reply is read from the static topMSG when FixedUpdate sees bTop. ShowTop100Info then fills the
 * labels, the six-row wrap list and the reward block. The bRedTip flag makes UpdateRedTip refresh
 * the red dots and claim buttons. _OnClick handles the season menu, help, switching seasons and
 * sending the reward claim.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIKfbf_MRT : MonoBehaviour
{
    /// <summary>
    /// Six goods slots under MyInfo; reward items past the sixth are not shown.
    /// </summary>
    private Item_Good[] MyReward = new Item_Good[6];
    bool bInit = false;
    UILabel labSeasonNum;
    UILabel labMyRank;
    UILabel labMyNum;
    UILabel labMyInte;
    UILabel labMyOdds;
    Item_MRTrank[] Item_MRTrank = new Item_MRTrank[6];
    GameObject subclassBtn;
    UIPanel SubPanel;
    GameObject btnQ;
    GameObject btnChoseSeason;
    UILabel labChoseDes;
    GameObject ChoseSeasonRedTip;
    UISprite sprFZ;
    GameObject NoRankTip;
    #region UI控件
    UIMyWrapContent uiWrap;
    SpringPanel springP;
    UIScrollView uiScrollViewSe;
    UIPanel panelSe;
    #endregion
    GameObject YesReward;
    GameObject btnGetReward;
    GameObject noRewardTip;
    GameObject noTopTips;
    
    /// <summary>
    /// Latest ranking reply, read by ShowTop100Info; its seasonid decides which season the panel
    /// and the claim button refer to.
    /// </summary>
    public static MSGS2C_MSERVERARENA_WORLDTOP100_LIST topMSG = new MSGS2C_MSERVERARENA_WORLDTOP100_LIST();
    /// <summary>
    /// Polled flags: FixedUpdate clears each one and runs ShowTop100Info or UpdateRedTip on the
    /// next fixed step.
    /// </summary>
    public static bool bTop = false;
    public static bool bRedTip = false;
    List<KFZCWORLDTOP100> showList = new List<KFZCWORLDTOP100>();
    /// <summary>
    /// Season whose ranking is on screen; set to the current season by ShowBtn and to the reply's
    /// season by ShowTop100Info, and sent with the claim request.
    /// </summary>
    public static int CurrChoiceSeason = 0;
    public static bool bHaveTip = false;
    /// <summary>
    /// Checks up to five seasons before the current one, skipping numbers below 1; a reward info of
    /// 0 means unclaimed. With current season 3, only seasons 2 and 1 are checked.
    /// </summary>
    public static void CheckRedTip()
    {
        bHaveTip = false;
        int temp = MyKFBattleFieldInfo.CurrSeason;
        for(int i = 1; i < 6; i++)
        {
            if(temp-i > 0)
            {
                //没领取
                if (MyKFBattleFieldInfo.GetSeasonRewardInfo(temp - i) == 0)
                {
                    bHaveTip = true;
                    return;
                }
            }
        }
    }
    /// <summary>
    /// Every name looked up here must exist under this object; NoRankTip and noTopTips both refer
    /// to the same _labTip child.
    /// </summary>
    void Init()
    {
        if (bInit)
            return;
        bInit = true;
        labSeasonNum = transform.FindChild("Lab_SeasonNum").GetComponent<UILabel>();
        labMyRank = transform.FindChild("Lab_MyRank").GetComponent<UILabel>();
        labMyNum = transform.FindChild("Lab_MyNum").GetComponent<UILabel>();
        labMyInte = transform.FindChild("Lab_MyInte").GetComponent<UILabel>();
        labMyOdds = transform.FindChild("Lab_MyOdds").GetComponent<UILabel>();
        subclassBtn = transform.FindChild("SubclassBtn").gameObject;
        btnQ = subclassBtn.transform.FindChild("Btn_Q").gameObject;
        SubPanel = subclassBtn.transform.FindChild("Panel").GetComponent<UIPanel>();
        btnChoseSeason = transform.FindChild("Btn_ChoseSeason").gameObject;
        ChoseSeasonRedTip = btnChoseSeason.transform.FindChild("RedTip").gameObject;
        labChoseDes = btnChoseSeason.transform.FindChild("LabDes").GetComponent<UILabel>();
        sprFZ = btnChoseSeason.transform.FindChild("sprFZ").GetComponent<UISprite>();
        NoRankTip = transform.FindChild("_labTip").gameObject;
        uiWrap = transform.FindChild("Panel").GetComponent<UIMyWrapContent>();
        springP = transform.FindChild("Panel").GetComponent<SpringPanel>();
        uiScrollViewSe = transform.FindChild("Panel").GetComponent<UIScrollView>();
        panelSe = transform.FindChild("Panel").GetComponent<UIPanel>();
        noTopTips = transform.FindChild("_labTip").gameObject;
        for (int i = 0; i < 6; i++)
        {
            Item_MRTrank[i] = transform.FindChild("Panel/Item_MRTrank" + (i + 1)).GetComponent<Item_MRTrank>();
        }


        Transform myInfo = transform.FindChild("MyInfo");
        for (int i = 0; i < 6; i++)
        {
            MyReward[i] = myInfo.FindChild("Item_Goods" + (i + 1)).GetComponent<Item_Good>();
        }
        YesReward = myInfo.FindChild("YesReward").gameObject;
        btnGetReward = myInfo.FindChild("Btn_Get").gameObject;
        noRewardTip = myInfo.FindChild("noRewardTip").gameObject;
        uiWrap.onInitializeItem = OnInitializeItem;
    }
    /// <summary>
    /// Row Item_MRTrankN fills array slot N-1; real index -k shows showList[k], and rows past the
    /// end of the list hide.
    /// </summary>
    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (IsTarget(go.name))
        {
            int iPos = 0;
            int.TryParse(go.name.Replace(heroItemCountName, string.Empty), out iPos);
            int curIndex = Mathf.Abs(realIndex);
            if(curIndex > showList.Count-1)
            {
                Item_MRTrank[iPos - 1].Hide();
                return;
            }
            Item_MRTrank[iPos - 1].SetData(showList[curIndex]);
        }
    }
    //静态界面信息
    public void ShowBtn()
    {
        Init();
        // Season 1 has no earlier seasons, so the selector and its menu are hidden.
        CurrChoiceSeason = MyKFBattleFieldInfo.CurrSeason;
        //是第一赛季
        if (CurrChoiceSeason <= 1)
        {
            subclassBtn.SetActive(false);
            btnChoseSeason.SetActive(false);
        }
        else
        {
            //选择赛季
            labChoseDes.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532030), CurrChoiceSeason);
            // Clears buttons built by an earlier call; Unity's Destroy removes objects at the end
            // of the frame, so the count read first still matches the children during the loop.
            int count = SubPanel.transform.childCount;
            for (int i = 0; i < count; i++)
            {
                Destroy(SubPanel.transform.GetChild(i).gameObject);
            }
            int choiceIndex = 0;
            // Builds buttons from the current season down to season 1, named BtnQ_ plus the season
            // number and stacked 50 units apart from y 250; with current season 3 they are BtnQ_3
            // at 250, BtnQ_2 at 200 and BtnQ_1 at 150. _OnClick and UpdateRedTip parse that name.
            for (int i = 0; i < CurrChoiceSeason; i++)
            {
                if (CurrChoiceSeason - i > 0)
                {
                    GameObject go = GameObject.Instantiate(btnQ);
                    go.transform.name = "BtnQ_" + (CurrChoiceSeason - i);
                    go.transform.parent = SubPanel.transform;
                    go.transform.localScale = Vector3.one;
                    go.transform.localPosition = new Vector3(0, 250 - choiceIndex * 50, 0);
                    choiceIndex++;
                    go.transform.FindChild("Lab").GetComponent<UILabel>().text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532030), (CurrChoiceSeason - i));
                    go.transform.FindChild("RedTip").gameObject.SetActive(MyKFBattleFieldInfo.GetSeasonRewardInfo(CurrChoiceSeason - i) == 0);
                    go.SetActive(true);
                }
            }
            // The menu starts closed, with the arrow sprite flipped to show it.
            subclassBtn.SetActive(false);
            sprFZ.flip = UIBasicSprite.Flip.Horizontally;
            btnChoseSeason.SetActive(true);
        }
        //红点信息
        CheckRedTip();
        ChoseSeasonRedTip.SetActive(bHaveTip);
        // Requests the current season's ranking; the panel becomes visible now, but its ranking
        // data appears only once ShowTop100Info runs.
        MyKFBattleFieldInfo.SendTopMSg(CurrChoiceSeason);
        gameObject.SetActive(true);
    }
    /// <summary>
    /// Reads each button's season back from the text after the underscore and re-evaluates its
    /// unclaimed dot, then the selector dot; the claim button shows for reward info 0 and the
    /// claimed mark for info 1.
    /// </summary>
    void UpdateRedTip()
    {
        int count = SubPanel.transform.childCount;
        for (int i = 0; i < count; i++)
        {
            string name = SubPanel.transform.GetChild(i).gameObject.name;
            string[] curNames = name.Split('_');
            int curInd = 0;
            int.TryParse(curNames[1], out curInd);
            SubPanel.transform.GetChild(i).FindChild("RedTip").gameObject.SetActive(MyKFBattleFieldInfo.GetSeasonRewardInfo(curInd) == 0);
        }
        CheckRedTip();
        ChoseSeasonRedTip.SetActive(bHaveTip);
        noRewardTip.SetActive(false);
        YesReward.SetActive(MyKFBattleFieldInfo.GetSeasonRewardInfo(CurrChoiceSeason) == 1);
        btnGetReward.SetActive(MyKFBattleFieldInfo.GetSeasonRewardInfo(CurrChoiceSeason) == 0);
    }
    void ShowTop100Info()
    {

        CurrChoiceSeason = topMSG.seasonid;
        labSeasonNum.text = "S" + topMSG.seasonid;
        //选择赛季
        labChoseDes.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532030), topMSG.seasonid);
        labMyRank.text = topMSG.selfrank != 0 ? topMSG.selfrank.ToString() : UnitySingleton<DataManager>.Instance.GetString(532029);
        labMyNum.text = topMSG.paramcount.ToString();
        labMyInte.text = topMSG.score.ToString();
        // Win rate as a share of matches, or 0 when no matches were played; 7 wins in 20 matches
        // gives 0.35, shown as 35%.
        float odds = topMSG.paramcount <= 0 ? 0 : topMSG.wincount / (float)topMSG.paramcount;
        labMyOdds.text = Helper.DoubleToInt(odds * 100) + "%";


        showList.Clear();
        // Copies only the first num entries of data.
        for (int i = 0; i < topMSG.num; i++)
        {
            showList.Add(topMSG.data[i]);
        }

        // An empty ranking hides the scroll panel and shows the no-rank tip instead.
        if (showList.Count <= 0)
        {
            panelSe.gameObject.SetActive(false);
            NoRankTip.SetActive(true);
        }
        else
        {
            NoRankTip.SetActive(false);
            panelSe.gameObject.SetActive(true);
            uiWrap.minIndex = -(showList.Count - 1);
            if (showList.Count > 6)
            {
                uiWrap.maxIndex = 0;
                uiWrap.minIndex = -(showList.Count - 1);
                for (int i = 0; i < 6; i++)
                {
                    Item_MRTrank[i].SetData(showList[i]);
                    // Ranking rows sit 80 units apart, closer than the 130 used by the reward
                    // lists.
                    Item_MRTrank[i].transform.localPosition = new Vector3(0, 0 - i * 80, 0);
                }
            }
            else
            {
                uiWrap.minIndex = -(showList.Count - 1);
                for (int i = 0; i < 6; i++)
                {
                    Item_MRTrank[i].transform.localPosition = new Vector3(0, 0 - i * 80, 0);
                    if (i >= showList.Count)
                    {
                        Item_MRTrank[i].Hide();
                        continue;
                    }
                    Item_MRTrank[i].SetData(showList[i]);
                }
            }
            springP.enabled = false;
            uiScrollViewSe.ResetPosition();
            panelSe.transform.localPosition = new Vector3(104, 50, 0);
            panelSe.clipOffset = Vector2.zero;
        }
        // Hides every reward slot before the chosen season's goods are filled in.
        for (int j = 0; j < 6; j++)
        {
            MyReward[j].gameObject.SetActive(false);
        }
        KFSeasonList currSeason = UnitySingleton<DataManager>.Instance.GetKFSeasonInfoByID(topMSG.seasonid);
        if (currSeason == null)
        {
            YesReward.SetActive(false);
            btnGetReward.SetActive(false);
            noRewardTip.SetActive(true);
        }
        else
        {
            // There is no reward unless the player played at least NeedParamCount matches that
            // season; the goods then depend on the rank and score in the reply.
            if (topMSG.paramcount >= currSeason.kfSeaSeasonTarget.NeedParamCount)
            {
                List<KFSeaTGoods> goods = currSeason.kfSeaSeasonTarget.GetGoods(topMSG.selfrank, topMSG.score);
                if (goods.Count <= 0)
                {
                    YesReward.SetActive(false);
                    btnGetReward.SetActive(false);
                    noRewardTip.SetActive(true);
                }
                else
                {
                    for (int i = 0; i < goods.Count; i++)
                    {
                        if (i < 6)
                        {
                            MyReward[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(goods[i].Index), goods[i].Count);
                        }
                    }
                    noRewardTip.SetActive(false);
                    // The season still running cannot be claimed, so neither the button nor the
                    // claimed mark shows; past seasons show the button when isget is 0 and the
                    // mark when it is 1.
                    if (topMSG.seasonid == MyKFBattleFieldInfo.CurrSeason)
                    {
                        YesReward.SetActive(false);
                        btnGetReward.SetActive(false);
                    }
                    else
                    {
                        YesReward.SetActive(topMSG.isget == 1);
                        btnGetReward.SetActive(topMSG.isget == 0);
                    }
                }
            }
            else
            {
                YesReward.SetActive(false);
                btnGetReward.SetActive(false);
                noRewardTip.SetActive(true);
            }
        }
    }

    void FixedUpdate()
    {
        if (bTop)
        {
            bTop = false;
            ShowTop100Info();
        }
        if (bRedTip)
        {
            bRedTip = false;
            UpdateRedTip();
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
    //判断此控件是否选择赛季界面的，要么就是里面的
    static bool IsTarget(string name)
    {
        return name.StartsWith(heroItemCountName);
    }
    //这个控件的名字
    static string heroItemCountName = "Item_MRTrank";

    /// <summary>
    /// Whether the season menu is open; toggled by the selector button and reset when a season is
    /// picked.
    /// </summary>
    bool bchoice = false;
    public void _OnClick(string btnName)
    {
        if (btnName == "Btn_ChoseSeason")
        {
            if (!bchoice)
            {
                subclassBtn.SetActive(true);
                sprFZ.flip = UIBasicSprite.Flip.Nothing;
                bchoice = true;
            }
            else
            {
                subclassBtn.SetActive(false);
                sprFZ.flip = UIBasicSprite.Flip.Horizontally;
                bchoice = false;
            }
        }
        else if (btnName == "ObjHelp")
        {
            UnitySingleton<UIManager>.Instance.ShowHelp(504056, 100242);
        }
        #region  //赛季选项
        else if (btnName.StartsWith("BtnQ_"))
        {
            string[] curNames = btnName.Split('_');
            int curInd = 0;
            int.TryParse(curNames[1], out curInd);
            if (curInd == 0) return;
            if(curInd != CurrChoiceSeason)
                MyKFBattleFieldInfo.SendTopMSg(curInd);
            subclassBtn.SetActive(false);
            sprFZ.flip = UIBasicSprite.Flip.Horizontally;
            bchoice = false;
        }
        #endregion
        else if (btnName == "Btn_Get")
        {
            // Claims the reward of the season on screen, identified by CurrChoiceSeason.
            MSGC2S_MSERVERARENA_WORLDTOP100_REWARD curData = new MSGC2S_MSERVERARENA_WORLDTOP100_REWARD();
            curData.seasonid = CurrChoiceSeason;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(curData));
        }
    }

}
