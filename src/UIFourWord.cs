/*
 * Runs the four-word collection activity panel from the static msgInfo, which holds the activity's
 * end time and its list of collect entries. Show copies the entries into showList, lays out five
 * pooled rows for the wrap content and starts a countdown to nEndTime. FixedUpdate lowers that
 * countdown about once per second and refreshes the rows when bRefresh is set. The static checks
 * decide whether the activity is running and whether the player already owns the goods that any
 * entry needs.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 四个字活动
/// </summary>
public class UIFourWord : MonoBehaviour
{

    private bool bInit = false;
    private void Init()
    {
        if (bInit)
            return;
        bInit = true;
        Lab_Time = transform.FindChild("LabC").GetComponent<UILabel>();
        uiWrap = transform.FindChild("Panel_Achieve").GetComponent<UIMyWrapContent>();
        springP = transform.FindChild("Panel_Achieve").GetComponent<SpringPanel>();
        uiScrollViewSe = transform.FindChild("Panel_Achieve").GetComponent<UIScrollView>();
        panelSe = transform.FindChild("Panel_Achieve").GetComponent<UIPanel>();
        for (int i = 0; i < 5; ++i)
        {
            item_FourWord[i] = transform.FindChild("Panel_Achieve/Item_Four" + (i + 1).ToString()).GetComponent<Item_FourWord>();
        }
        uiWrap.onInitializeItem = OnInitializeItem;
    }

    public static MSGS2C_MC_COLLECT_LIST msgInfo;//记录的4字 活动信息
    public static bool bRefresh;//是否有职业等改变 需要刷新状态                
    public static bool bHaveActive;//是否有活动 
    public static bool bHaveReword;//是否有奖励能领
    List<CollectActiveInfo> showList = new List<CollectActiveInfo>();
    private int CountDownTime;//为负值表示结束
    private bool bTimeGo = false;//表示可以倒计时
    private Item_FourWord[] item_FourWord = new Item_FourWord[5];
    private UILabel Lab_Time;
    private UIMyWrapContent uiWrap;
    SpringPanel springP;
    UIScrollView uiScrollViewSe;
    UIPanel panelSe;
    /// <summary>
    /// Seconds left until the next countdown tick; FixedUpdate subtracts the fixed step from it.
    /// </summary>
    private float useTime = 1f;
    public static void CheckHaveActive()
    {
        bHaveActive = false;
        // The activity is running only while the end time is still after the current server time
        // in seconds.
        if (msgInfo != null && (msgInfo.nEndTime - Global.ServerTimeForSecond > 0))
        {
            bHaveActive = true;
            return;
        }
    }

    public static void ClearData()
    {
        msgInfo = null;
    }

    public void Show()
    {
        Init();
        if (msgInfo == null)
        {
            Hide();
            return;
        }
        showList.Clear();
        // A null data array leaves showList empty, so all five rows are hidden.
        for (int i = 0; msgInfo.data != null && i < msgInfo.data.Length; i++)
        {
            showList.Add(msgInfo.data[i]);
        }
        // Same wrap setup as the elder panel: realIndex runs from 0 to 1 - count.
        uiWrap.minIndex = 1 - showList.Count;
        if (showList.Count > 5)
        {
            uiWrap.maxIndex = 0;
            uiWrap.minIndex = 1 - showList.Count;
            for (int i = 0; i < 5; ++i)
            {
                item_FourWord[i].SetData(showList[i]);
                // Rows are 140 units apart, so row 4 sits at y -560.
                item_FourWord[i].transform.localPosition = new Vector3(0f, 0 - i * 140, 0f);
            }
        }
        else
        {
            uiWrap.minIndex = 1 - showList.Count;
            for (int i = 0; i < 5; ++i)
            {
                item_FourWord[i].transform.localPosition = new Vector3(0f, 0 - i * 140, 0f);
                if (i >= showList.Count)
                {
                    item_FourWord[i].Hide();
                }
                else
                {
                    item_FourWord[i].SetData(showList[i]);
                }
            }
        }
        springP.enabled = false;
        uiScrollViewSe.ResetPosition();
        panelSe.transform.localPosition = new Vector3(101f, 234.8f, 0f);
        panelSe.clipOffset = new Vector2(0f, 16f);
        bTimeGo = false;
        //显示时间
        CountDownTime = (int)(msgInfo.nEndTime - Global.ServerTimeForSecond);
        if(CountDownTime <= 0)
        {
            Lab_Time.text = UnitySingleton<DataManager>.Instance.GetString(531110);
            Lab_Time.text = MyColor.GetColor(Lab_Time.text, EMyColor.Red);
        }
        else
        {
            Lab_Time.text = Helper.GetSpecialTimeShow(CountDownTime);
            Lab_Time.text = MyColor.GetColor(Lab_Time.text, EMyColor.Green);
            useTime = 1f; bTimeGo = true;
        }
       
        gameObject.SetActive(true);
    }
    private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (go.name.StartsWith("Item_Four"))
        {
            int nIndex = 0;
            int.TryParse(go.name.Replace("Item_Four", string.Empty), out nIndex);
            // The slot comes from the row's name suffix, as in OnInitializeItem of the elder
            // panel; an absolute index past the last entry hides the row.
            int index = Mathf.Abs(realIndex);
            if (index > showList.Count - 1)
            {
                item_FourWord[nIndex - 1].Hide();
            }
            else
            {
                item_FourWord[nIndex - 1].SetData(showList[index]);
            }
        }
    }

    void UpdateData()
    {
        for (int i = 0; i < 5; ++i)
        {
            item_FourWord[i].UpdateData();
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    void FixedUpdate()
    {
        if (bRefresh)
        {
            bRefresh = false;
            UpdateData();
        }

        if (bTimeGo)
        {
            // The 0.01 threshold lets a leftover slightly above zero, from adding up float steps,
            // still count as a full second.
            useTime -= Time.fixedDeltaTime;
            if (useTime <= 0.01f)
            {
                CountDownTime--;
                useTime = 1f;

                Lab_Time.text = Helper.GetSpecialTimeShow(CountDownTime);
                Lab_Time.text = MyColor.GetColor(Lab_Time.text, EMyColor.Green);
                // When the count reaches zero the time text just written is replaced by the end
                // text and the timer stops.
                if (CountDownTime <= 0)
                {
                    Lab_Time.text = UnitySingleton<DataManager>.Instance.GetString(531110);
                    Lab_Time.text = MyColor.GetColor(Lab_Time.text, EMyColor.Red);
                    bTimeGo = false;
                }

            }
        }
    }

    public void ShowHelpTips()
    {
        UnitySingleton<UIManager>.Instance.ShowHelp(401514, 100242, NGUIText.Alignment.Left);
    }


    public static void CheckHaveReword()
    {
        // Reads goods[0] to goods[3] of each entry, so each goods array needs at least four slots.
        bHaveReword = false;
        if (msgInfo == null || UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
        {
            return;
        }
        if (msgInfo.data == null)
        {
            return;
        }
        for (int i = 0; i < msgInfo.data.Length; i++)
        {
            bool bHave = true;
            for (int j = 0; j < 4; j++)
            {
                // A slot with goods index 0 is skipped, so an entry whose four slots are all 0
                // counts as complete.
                if (msgInfo.data[i].goods[j].nGoodsIndex != 0)
                {
                    uint nNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(msgInfo.data[i].goods[j].nGoodsIndex);
                    bHave = bHave && nNum >= msgInfo.data[i].goods[j].nGoodsNum;
                }
            }
            // The flag turns on at the first entry whose every used slot is covered by the main
            // player's count of that goods.
            if (bHave)
            {
                bHaveReword = true;
                return;
            }

        }
    }

}
