/*
 * Popup for one rune item held in the static ThisGD. It shows the item, its name with the rune
 * level, a scrolling list of its addition properties, and the upgrade cost in the ECOIN_ELE_RUNE
 * currency. Other code sets ThisGD before calling Show, and ShowData hides the popup when there is
 * no item or no properties. SJState decides what the upgrade button does, and raising bUpdata
 * makes FixedUpdate show a tip and redraw. The list reuses five Item_YsFSAdd rows through
 * UIMyWrapContent, which calls OnInitializeItem to refill rows while scrolling.
 */
using UnityEngine;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
public class UIYsFuShi_Add : MonoBehaviour
{
    /// <summary>
    /// Number of pooled rows; longer property lists are recycled through the wrap content.
    /// </summary>
    private const int MaxItemNum = 5;
    private bool bInit;

    public static GoodsData ThisGD;
    public static int ThisSkillID;

    Item_Good itemGoods;
    GameObject objShengJi;
    UILabel lab_Name;
    UILabel lab_Num;

    Item_YsFSAdd[] items = new Item_YsFSAdd[MaxItemNum];
    List<PropertyBase> showList = new List<PropertyBase>();
    bool bMaxLv;

    uint CurCurrencyNum;
    /// <summary>
    /// 0 sends MSGC2S_ELESKILL_INTENSIFY; 1 is set when currency is below the cost and 2 at max
    /// level, each showing its own tip.
    /// </summary>
    int SJState = 0;

    public static bool bUpdata;

    void Init()
    {
        if (bInit)
            return;
        bInit = true;
        itemGoods = transform.FindChild("ItemGoods").GetComponent<Item_Good>();
        itemGoods.Init(GoodsPosType.OtherDefault, false);


        objShengJi = transform.FindChild("ObjShengJi").gameObject;
        lab_Name = transform.FindChild("Lab_Name").GetComponent<UILabel>();
        lab_Num = objShengJi.transform.FindChild("Lab_Num").GetComponent<UILabel>();

        panelView = transform.FindChild("Panel").GetComponent<UIScrollView>();
        uiPanel = panelView.GetComponent<UIPanel>();
        springP = panelView.GetComponent<SpringPanel>();
        myWrap = panelView.GetComponent<UIMyWrapContent>();
        myWrap.InitThis();
        myWrap.onInitializeItem = OnInitializeItem;

        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i] = panelView.transform.FindChild("Item_YsFSAdd_" + (i + 1)).GetComponent<Item_YsFSAdd>();
        }
    }

    public void Show()
    {
        Init();

        // The popup is activated only if ThisGD is still set after ShowData, because ShowData's
        // Hide clears it.
        itemGoods.SetData(ThisGD, 0L, false);
        ShowData(); 
        if (ThisGD != null)
            gameObject.SetActive(true);
    }

    void ShowData()
    {
        if (ThisGD == null || ThisGD.additionIndex.Values.Count <= 0)
        {
            Hide();
            return;
        }

        SJState = 0;
        // A level of 0 or less shows the plain name; otherwise the level is appended in an NGUI
        // color tag, e.g. name + [96ff00]3[-].
        lab_Name.text = ThisGD.YsRuneLv <= 0 ? ThisGD.GetName(true):
            string.Format("{0} + [96ff00]{1}[-]", ThisGD.GetName(true), ThisGD.YsRuneLv);
        SetMyUIData();

        if (bMaxLv)
        {
            objShengJi.SetActive(false);
            SJState = 2;
        }
        else
        {
            YsSkillRuneInfoUpGrade ysInfo = new YsSkillRuneInfoUpGrade();
            // Quality 3 and above looks up the table for Quality - 1, while lower qualities use
            // their own value, so qualities 2 and 3 share one table.
            if (ThisGD.Quality >= 3)
            {
                ysInfo = UnitySingleton<DataManager>.Instance.GetYsSkillRuneUpInfoByQuailty(ThisGD.Quality - 1);
            }
            else
            {
                ysInfo = UnitySingleton<DataManager>.Instance.GetYsSkillRuneUpInfoByQuailty(ThisGD.Quality);
            }

            if (ysInfo == null)
            {
                objShengJi.SetActive(false);
            }
            else
            {
                // The cost comes from the entry for the current rune level. With 40 held and a
                // cost of 60, the label shows a red 40/60 and SJState becomes 1.
                int liupoNum = ysInfo.GetUpInfoByLv(ThisGD.YsRuneLv).cost;
                CurCurrencyNum = GameCurrency.GetCurrency(EMoneyList.ECOIN_ELE_RUNE);
                lab_Num.text = CurCurrencyNum < liupoNum ? "[ff0000]" + CurCurrencyNum + "[-]/" + liupoNum :
                    "[96ff00]" + CurCurrencyNum + "[-]/" + liupoNum;
                SJState = CurCurrencyNum < liupoNum ? 1 : 0;
                objShengJi.SetActive(true);
            }
        }
    }

    public void Hide()
    {
        ThisGD = null;
        // Raises the flag for UIYsSkill to refresh its count.
        UIYsSkill.bRefreshHBNum = true;
        gameObject.SetActive(false);
    }

    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            case "btn_SJ":
                switch (SJState)
                {
                    case 0:
                        // The request carries the rune ID and the skill that GetYsSkillIDbyRuneID
                        // resolves for it.
                        uint skillid = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetYsSkillIDbyRuneID(ThisGD.YsRuneID);
                        MSGC2S_ELESKILL_INTENSIFY msg = new MSGC2S_ELESKILL_INTENSIFY() { skillid = skillid, runeid = ThisGD.YsRuneID };
                        UnitySingleton<NetManager>.Instance.SendMsg(msg);
                        break;
                    case 1:
                        UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(532923));
                        break;
                    case 2:
                        UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(532922));
                        break;
                }
              break;
        }
    }

    void FixedUpdate()
    {
        if (bUpdata)
        {
            bUpdata = false;
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(300019));
            ShowData();
        }
    }

    #region  NGUI Code

    UIScrollView panelView;
    UIMyWrapContent myWrap;
    UIPanel uiPanel;
    SpringPanel springP;

   
    void SetMyUIData()
    {
        showList.Clear();
        showList.AddRange(ThisGD.additionIndex.Values);

        showList.Sort(ComperPro);
        // Max level is read from the first entry after sorting: a YsRuneNextValue of 0 there marks
        // the rune as fully upgraded. ShowData ensures the list is non-empty before calling.
        bMaxLv = showList[0].YsRuneNextValue == 0;
        ShowUIListData();
    }
    /// <summary>
    /// Puts Type values 7180-7199 before those in 7101-7177 and orders by Type within each band;
    /// every other pair returns 1.
    /// </summary>
    int ComperPro(PropertyBase a,PropertyBase b)
    {
        if (a.Type > 7179 && a.Type < 7200 && b.Type > 7100 && b.Type < 7178)
            return -1;
        else if ((a.Type > 7179 && a.Type < 7200 && b.Type > 7179 && b.Type < 7200) ||
            (a.Type > 7100 && a.Type < 7178 && b.Type > 7100 && b.Type < 7178))
        {
            if (a.Type < b.Type)
                return -1;
        }

        return 1;
    }

    void ShowUIListData()
    {
        // The wrap range runs from -(count - 1) to 0, so realIndex is never positive and its
        // absolute value is the list index.
        myWrap.minIndex = -(showList.Count - 1);
        // With more properties than rows, all five rows are filled and maxIndex is set to 0 for
        // scrolling; otherwise rows past the list are hidden.
        if (showList.Count > MaxItemNum)
        {
            myWrap.maxIndex = (0);
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].Show(showList[i],bMaxLv);
                items[i].transform.localPosition = new Vector3(0f, myWrap.itemSize * -i, 0f);
            }
        }
        else
        {
            for (int i = 0; i < MaxItemNum; i++)
            {

                items[i].transform.localPosition = new Vector3(0f, myWrap.itemSize * -i, 0f);
                if (i >= showList.Count)
                {
                    items[i].Hide();
                    continue;
                }
                items[i].Show(showList[i], bMaxLv);
            }
        }

        // Scroll state is reset so the list starts at the top: the spring stops, and the panel
        // position and clip offset are restored.
        springP.enabled = false;
        panelView.ResetPosition();
        uiPanel.transform.localPosition = new Vector3(0.0f, 40f, 0f);
        uiPanel.clipOffset = new Vector2(0f, 0f);


    }

    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // Only rows named Item_YsFSAdd_ followed by a 1-based number are refilled here.
        if (go.name.StartsWith("Item_YsFSAdd_"))
        {
            int itemIndex = 0;
            int.TryParse(go.name.Replace("Item_YsFSAdd_", string.Empty), out itemIndex);

            // A realIndex of -3 refers to showList[3]. The row to refill comes from the 1-based
            // suffix of the GameObject name, e.g. Item_YsFSAdd_2 is items[1].
            int index = Mathf.Abs(realIndex);

            if (index > (showList.Count - 1))
            {
                items[itemIndex - 1].Hide();
            }
            else
            {
                items[itemIndex - 1].Show(showList[index],bMaxLv);
            }
        }
    }
    #endregion
}
