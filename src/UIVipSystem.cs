/*
 * Shows the VIP screen in one of two modes. Show picks HaveVip when the VIP level is positive, or
 * when the level is 0 but the player's vip value is nonzero, which opens page 1; otherwise it
 * picks NoVip. NoVip lists three purchasable cards and the selected card's privilege lines; card
 * clicks select a type, and Btn_dredge buys it with gems. HaveVip pages through level descriptions
 * and shows progress toward the next level and the remaining VIP time, which FixedUpdate redraws
 * about every ten seconds. Description rows are cloned on demand from template items and reused.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIVipSystem : MonoBehaviour 
{
    private GameObject NoVip;                 // 没有vip
    /// <summary>
    /// Three card buttons, found as Toggles/BtnCard_1 to 3; the number in the name is parsed as the
    /// card type in _OnClick.
    /// </summary>
    private Vip_CardInfo[] btnCard = new Vip_CardInfo[3];
    private Transform sprCheck;

    private UISprite titleIcon_No;          // 称号（图片）
    private UILabel labTitle_No;            // 称号（文字）
    private UISprite privilegeIcon;         // 正在享受的特权
    private UISprite labNoIconDes;          // 没有VIP时的文字描述
    private UIPanel uiPanel_No;
    private UnityEngine.GameObject vipDesItem_No;
    private UIGrid grid_No;

    private GameObject HaveVip;             // 拥有vip
    private UILabel labHaveDes;             // 有VIP时的文字描述
    private UILabel labGrowUp;              // 成长值描述
    private UILabel labCountdown;           // 剩余时间
    private UILabel titleDes_Yes;           // vip称号
    private UILabel labCurrLV;              // Vip数值
    private UISprite titleIcon_Yes;         // 称号（图片）
    private UISprite vipIcon;               // 当前Vip等级
    private UISlider sliRroportion;         // vip进度条
    private GameObject btnPageUp;           // 上页
    private GameObject btnPageDown;         // 下页

    private UIPanel uiPanel_Yes;
    private UnityEngine.GameObject vipDesItem_Yes;
    private UILabel labReduced;             // 进度条上的数值，有VIP时
    private UILabel labPageUp;
    private UILabel labCurrPage;            // 当前vip等级
    private UILabel labPageDown;
    private List<Item_Vip> itemVips_No = new List<Item_Vip>();
    private List<Item_Vip> itemVips_Yes = new List<Item_Vip>();
    private UIScrollView myScrollV;

    private bool bInit = false;
    public static bool bRefreshUI = false;
    private uint CdTime;
    private int currCardType;
    private int currCardPrice;
    /// <summary>
    /// This initialiser reads MyVip.vipLV when the component is created; Show and the refresh flag
    /// overwrite it.
    /// </summary>
    private int currentPage = MyVip.vipLV;
    /// <summary>
    /// Seconds left until ShowCountdownInfo is redrawn; FixedUpdate counts it down.
    /// </summary>
    private float updateTime = 10;      // 每10s刷新一次

    private void Init()
    {
        if (bInit) { return; }

        NoVip = transform.FindChild("NoVip").gameObject;
        for (int i = 0; i < 3; i++)
        {
            btnCard[i] = NoVip.transform.FindChild("Toggles/BtnCard_" + (i + 1)).GetComponent<Vip_CardInfo>();
        }
        sprCheck = NoVip.transform.FindChild("Toggles/sprCheck");
        titleIcon_No = NoVip.transform.FindChild("TitleIcon").GetComponent<UISprite>();
        labTitle_No = NoVip.transform.FindChild("labTitle").GetComponent<UILabel>();
        privilegeIcon = NoVip.transform.FindChild("PrivilegeIcon").GetComponent<UISprite>();
        labNoIconDes = NoVip.transform.FindChild("IconDes").GetComponent<UISprite>();
        uiPanel_No = NoVip.transform.FindChild("VipDes").GetComponent<UIPanel>();
        vipDesItem_No = uiPanel_No.transform.FindChild("Item_Des").gameObject;
        grid_No = uiPanel_No.transform.FindChild("Grid").GetComponent<UIGrid>();

        HaveVip = transform.FindChild("HaveVip").gameObject;
        labHaveDes = HaveVip.transform.FindChild("LabDes").GetComponent<UILabel>();
        labGrowUp = HaveVip.transform.FindChild("LabGrowUp").GetComponent<UILabel>();
        labCountdown = HaveVip.transform.FindChild("LabCountdown").GetComponent<UILabel>();
        titleDes_Yes = HaveVip.transform.FindChild("TitleDes").GetComponent<UILabel>();
        titleIcon_Yes = HaveVip.transform.FindChild("TitleIcon").GetComponent<UISprite>();
        vipIcon = HaveVip.transform.FindChild("VipIcon").GetComponent<UISprite>();
        sliRroportion = HaveVip.transform.FindChild("Slider").GetComponent<UISlider>();
        btnPageUp = HaveVip.transform.FindChild("btn_PageUp").gameObject;
        btnPageDown = HaveVip.transform.FindChild("btn_PageDown").gameObject;
        uiPanel_Yes = HaveVip.transform.FindChild("VipDes").GetComponent<UIPanel>();
        vipDesItem_Yes = HaveVip.transform.FindChild("Item_Des").gameObject;
        labReduced = sliRroportion.transform.FindChild("Reduced_value").GetComponent<UILabel>();
        labPageUp = btnPageUp.transform.FindChild("Lab_PageUp").GetComponent<UILabel>();
        labCurrPage = HaveVip.transform.FindChild("LabCurrPage").GetComponent<UILabel>();
        labPageDown = btnPageDown.transform.FindChild("Lab_PageDown").GetComponent<UILabel>();
        myScrollV = (uiPanel_Yes.transform).GetComponent<UIScrollView>();
    }

    // 显示界面
    public void Show()
    {
        this.gameObject.SetActive(true);
        Init();

        // A level of 0 with a nonzero vip value still opens the HaveVip view, at page 1.
        currentPage = MyVip.vipLV;
        if (currentPage <= 0)
        {
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer.m_Vip > 0)
                currentPage = 1;
        }
        if (currentPage > 0)
        {
            ShowHaveVip();
        }
        else
        {
            ShowNoVip();
        }
    }

    public void ShowNoVip()
    {
        NoVip.SetActive(true);
        HaveVip.SetActive(false);

        List<VipCardInfo> list = UnitySingleton<DataManager>.Instance.GetVipCardInfoList();
        // The first three cards are indexed directly, so the list needs at least three entries. A
        // card with Type 0 or less leaves its button unfilled rather than hidden.
        for (int i = 0; i < 3; i++)
        {
            if (list[i].Type > 0)
            {
                btnCard[i].Show(list[i]);
            }
        }
        // Card type 1 is the default selection: its details, its price and the check sprite
        // position are set here.
        ShowNoVipInfo(1);
        currCardType = 1;
        currCardPrice = UnitySingleton<DataManager>.Instance.GetCardInfoByType(1).Price;
        sprCheck.localPosition = new Vector3(-302, 190, 0);
    }
    /// <summary>
    /// 显示会员详细信息
    /// </summary>
    public void ShowNoVipInfo(int type)
    {
        VipCardInfo vInfo = UnitySingleton<DataManager>.Instance.GetCardInfoByType(type);
        if(vInfo != null)
        {
            CreateNoItem(vInfo.vipDes.Count);
            // CreateNoItem grows the row pool to the needed count but never shrinks it, and
            // surplus rows are hidden. Each DesStr is split on the full-width comma '，', and the
            // parts fill the placeholders of string DesID.
            for (int i = 0; i < itemVips_No.Count; i++)
            {
                if(i < vInfo.vipDes.Count)
                {
                    itemVips_No[i].Show(string.Format(
                        UnitySingleton<DataManager>.Instance.GetString(vInfo.vipDes[i].DesID),
						vInfo.vipDes[i].DesStr.Split('，')));
                    itemVips_No[i].transform.localScale = Vector3.one;
                }
                else
                {
                    itemVips_No[i].Hide();
                }

            }
            // The grid is laid out again because the number of shown rows can change between
            // cards.
            grid_No.repositionNow = true;
            labNoIconDes.spriteName = vInfo.TopStrName;
            privilegeIcon.spriteName = vInfo.PrivilegeIcon;

            RoleTitleInfo titleInfo = UnitySingleton<DataManager>.Instance.GetRoleTitleByID(vInfo.titleID);
            // In both branches the title text is cleared; a title appears only as a sprite, and
            // only when RoleTitleInfo is found.
            if (titleInfo == null)
            {
                titleIcon_No.gameObject.SetActive(false);
                labTitle_No.text = string.Empty;
            }
            else
            {
                titleIcon_No.gameObject.SetActive(true);
                titleIcon_No.spriteName = titleInfo.SpiritName;
                labTitle_No.text = string.Empty;
            }
        }
    }

    public void ShowHaveVip()
    {
        NoVip.SetActive(false);
        HaveVip.SetActive(true);

        SetPageItemShow();
        ShowVipInfo(currentPage);
        ShowCountdownInfo();
    }

    private void ShowCountdownInfo()
    {
        int vLv = MyVip.vipLV;
        // Level 0 is treated as level 1 for the icon and the progress bar. The sprite name is V0
        // followed by the level, for example V03.
        if (vLv <= 0) { vLv = 1; }
        vipIcon.spriteName = "V0" + vLv;

        VipInfo info = UnitySingleton<DataManager>.Instance.GetInfoByCurrLv(vLv);
        int qf = UnitySingleton<DataManager>.Instance.NextVipAccValue(vLv);     // 下一个vip等级所需数量
        int curV = UnitySingleton<PlayerManager>.Instance.MainPlayer.m_Vip;     // 当前vip数量
        // This gives progress inside the current level. Below qf it is info.Value minus the
        // remaining gap; at or past qf it is the amount past qf. For example, info.Value 100, qf
        // 300 and curV 250 give 100 - 50 = 50, shown as 50/100.
        int temp = curV < qf ? info.Value - (qf - curV) : curV - qf;            // 当前vip等级进度 
        if (MyVip.vipLV <= 0)
        {
            temp = curV;
        }
        labReduced.text = temp + "/" + info.Value;
        sliRroportion.value = (float)temp / info.Value;

        // 剩余时间
        CdTime = UnitySingleton<PlayerManager>.Instance.MainPlayer.m_VipTime;
        // VIP time counts as expired when CdTime is at or before server time. Expired shows string
        // 530710 in red, no growth text and description 530707; otherwise the remaining seconds
        // appear as a day-time string in green, with 530709 and 530706.
        labCountdown.text = CdTime <= Global.ServerTimeForSecond ? UnitySingleton<DataManager>.Instance.GetString(530710) : MySingleton<Helper>.Instance.SetDayTimeShow(CdTime - Global.ServerTimeForSecond, 1);
        labCountdown.text = CdTime <= Global.ServerTimeForSecond ? MyColor.GetColor(labCountdown.text, EMyColor.Red) : MyColor.GetColor(labCountdown.text, EMyColor.Green);

        VipGrowUpInfo vgInfo = UnitySingleton<DataManager>.Instance.GetGrowUpInfo();
        labGrowUp.text = CdTime <= Global.ServerTimeForSecond ? string.Empty : string.Format(UnitySingleton<DataManager>.Instance.GetString(530709), vgInfo.DailyGrowing);
        labHaveDes.text = CdTime <= Global.ServerTimeForSecond ? string.Format(UnitySingleton<DataManager>.Instance.GetString(530707), vgInfo.DailyDecrease, vLv) : string.Format(UnitySingleton<DataManager>.Instance.GetString(530706), vgInfo.Spending, vgInfo.GrowUp);
    }

    public void _OnClick(string name)
    {
        // A BtnCard_N click parses N as the card type, shows that card's details and moves the
        // check sprite to the button. The switch below still runs, but no card name matches any of
        // its cases.
        if (name.StartsWith("BtnCard_"))
        {
            string[] tempS = name.Split('_');
            int tempI = int.Parse(tempS[1]);
            ShowNoVipInfo(tempI);
            currCardType = tempI;
            currCardPrice = UnitySingleton<DataManager>.Instance.GetCardInfoByType(tempI).Price;
            sprCheck.localPosition = NoVip.transform.FindChild("Toggles/"+name).transform.localPosition;
        }
        switch (name)
        {
            case "Btn_dredge":
                // A buy goes out only with a positive price and enough gems. A price of 0 or less
                // only logs an error, and too few gems show the shortage tip.
                if (GameCurrency.Gem >= currCardPrice && currCardPrice > 0)
                {
                    MSGC2S_VIP_PURCHASE msg = new MSGC2S_VIP_PURCHASE();
                    msg.nType = currCardType;
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                }
                else if (GameCurrency.Gem >= currCardPrice && currCardPrice <= 0)
                {
                    Debug.LogError("立即开通的代码写错了");
                }
                else
                {
                    UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.EML_GEM));
                }
                break;
            case "btn_PageUp":
                PageUp();
                break;
            case "btn_PageDown":
                PageDown();
                break;
            case "Btn_Renewal":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIRenewalReco);
				break;
        }
    }

    // 上页
    private void PageUp()
    {
        // Page 1 is the lower bound. SetPageItemShow runs afterwards, even when no page change
        // happens, to hide whichever button has reached an end.
        if (currentPage > 1)
        {
            btnPageDown.SetActive(true);
            currentPage--;
            ShowVipInfo(currentPage);
        }
        SetPageItemShow();
    }
    // 下页
    private void PageDown()
    {
        // DataManager.GetVipMaxLevel() is the upper bound.
        if (currentPage < DataManager.GetVipMaxLevel())
        {
            btnPageUp.SetActive(true);
            currentPage++;
            ShowVipInfo(currentPage);
        }
        SetPageItemShow();
    }

    private void SetPageItemShow()
    {
        // Both buttons are shown first, then hidden at the ends: a page below 2 hides Up, and a
        // page equal to the max hides Down. A page above the max would leave Down visible.
        btnPageUp.SetActive(true);
        btnPageDown.SetActive(true);
        if (currentPage < 2)
        {
            btnPageUp.SetActive(false);
        }
        if (currentPage == DataManager.GetVipMaxLevel())
        {
            btnPageDown.SetActive(false);
        }
    }

    private void OnRecharge()
    {
        UnitySingleton<UIManager>.Instance.OpenRecharge();
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    private void ShowVipInfo(int lv)
    {
        // The previous, current and next labels all use string 530715 with lv - 1, lv and lv + 1,
        // even at the ends where those buttons are hidden.
        labPageUp.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(530715), lv-1);
        labCurrPage.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(530715), lv);
        labPageDown.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(530715), lv + 1);
        VipInfo info = UnitySingleton<DataManager>.Instance.GetInfoByCurrLv(lv);
        if (info != null)
        {
            RoleTitleInfo titleInfo = UnitySingleton<DataManager>.Instance.GetRoleTitleByID(info.TitleID);
            if (titleInfo == null)
            {
                titleIcon_Yes.gameObject.SetActive(false);
                titleDes_Yes.text = string.Empty;
            }
            else
            {
                titleIcon_Yes.gameObject.SetActive(true);
                titleIcon_Yes.spriteName = titleInfo.SpiritName;
                titleDes_Yes.text = string.Empty;
            }
            CreateItem(info.vipDes.Count);
            // Rows are laid out in two columns at x -478 and 25, starting at y 68 and 45 units
            // apart. For example, indexes 4 and 5 get rowNumber 2, so their y is 68 - 90 = -22.
            int rowNumber = 0;
            for (int i = 0; i < itemVips_Yes.Count; i++)
            {
                if (i < info.vipDes.Count)
                {
                    itemVips_Yes[i].Show(string.Format(UnitySingleton<DataManager>.Instance.GetString(info.vipDes[i].DesID),
						info.vipDes[i].DesStr.Split('，')));
                    itemVips_Yes[i].transform.localScale = Vector3.one;
                    if (i == 0)
                    {
                        itemVips_Yes[i].transform.localPosition = new Vector3(-478, 68, 0);
                    }
                    else if (i == 1)
                    {
                        itemVips_Yes[i].transform.localPosition = new Vector3(25, 68, 0);
                    }
					else if (i % 2 == 0)
                    {
                        // rowNumber is increased only on even indexes, so both items of a row share the
                        // same row number.
                        rowNumber++;
                        itemVips_Yes[i].transform.localPosition = new Vector3(-478, 68-rowNumber*45, 0);
                    }
					else
                    {
                        itemVips_Yes[i].transform.localPosition = new Vector3(25, 68-rowNumber*45, 0);
                    }
                }
                else
                {
                    itemVips_Yes[i].Hide();
                }
                
            }
            // The spring is disabled, the panel moved back and the clip offset zeroed before
            // ResetPosition, so each page opens at its start position.
            myScrollV.DisableSpring();
            uiPanel_Yes.transform.localPosition = new Vector3(96, -136, 0);
            uiPanel_Yes.clipOffset = Vector2.zero;
            myScrollV.ResetPosition();
        }
    }

    private void CreateItem(int needNum)
    {
        // Only the shortfall is cloned; when the pool is already large enough, addNum is zero or
        // negative and the loop does nothing. Each clone is named by its pool count and parented
        // to the scroll panel.
        int addNum = needNum - itemVips_Yes.Count;
        for (int i = 0; i < addNum; i++)
        {
            GameObject go = GameObject.Instantiate(vipDesItem_Yes);
            itemVips_Yes.Add(go.GetComponent<Item_Vip>());
            go.transform.name = "Item_VipDes_" + itemVips_Yes.Count;
            go.transform.parent = uiPanel_Yes.transform;
            go.SetActive(true);
        }
    }

    private void CreateNoItem(int needNum)
    {
        // This works the same as CreateItem, but for the NoVip pool, with clones parented to
        // grid_No so the grid positions them.
        int addNum = needNum - itemVips_No.Count;
        for (int i = 0; i < addNum; i++)
        {
            GameObject go = GameObject.Instantiate(vipDesItem_No);
            itemVips_No.Add(go.GetComponent<Item_Vip>());
            go.transform.name = "Item_VipDes_" + itemVips_No.Count;
            go.transform.parent = grid_No.transform;
            go.SetActive(true);
        }
    }

    //发送Vip礼包购买接口
    private void SentBuyGift(int lv)
    {
        // Builds the gift purchase message with only nVipLevel set, serialises it and sends it
        // over the game connection.
        MSGC2S_MISC_VIPGIFT_BUY data = new MSGC2S_MISC_VIPGIFT_BUY();
        data.nVipLevel = lv;

        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(data));
    }

    void FixedUpdate()
    {
        // The flag re-syncs the page to the current VIP level. Unlike Show, a level of 0 goes
        // straight to NoVip, whatever the vip value.
        if (bRefreshUI)
        {
            bRefreshUI = false;
            if (currentPage != MyVip.vipLV)
            {
                currentPage = MyVip.vipLV;
            }
            if (currentPage > 0)
            {
                ShowHaveVip();
            }
            else
            {
                ShowNoVip();
            }
        }

        // Inside FixedUpdate, Time.deltaTime is the fixed step, so the countdown reaches zero
        // after about ten seconds of game time.
        updateTime -= Time.deltaTime;
        if (updateTime < 0.01f)
        {
            updateTime = 10;
            ShowCountdownInfo();
        }
    }
}
