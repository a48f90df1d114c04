/*
 * Drives the relic window: it builds a two-level list of relic types and their relics, shows the
 * selected relic's stats, special properties and either its activation requirement or its upgrade
 * and refine buttons, and sends the activation request. The selection lives in the static type and
 * subtype fields. Click handlers and Hide write those fields and raise UIEvent events or the
 * static refresh flags. Init registers SetMySwType and SetMySwList under those events, and
 * FixedUpdate polls the flags, so redraws happen on a later frame rather than inside the click.
 * HaveRedTip applies the same affordability rules as ShowInfo's red dots, but across all relics,
 * without opening the window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIShengwu : UIWindow
{
    /// <summary>
    /// Guards Init so that the child lookups and InitEvent's handler registration run once per
    /// instance. Awake, Show, SetPriceValues and both list handlers all call Init.
    /// </summary>
    private bool bInit = false;
    private UILabel lablv = null;
    private UILabel labname = null;

    private UILabel labhp = null;
    private UILabel labatk = null;
    private UILabel labdef = null;
    /// <summary>
    /// The four slots map to the rows "pro_Info/Lab_pro1..4" and "Price1..4/Lab_Value". That fixed
    /// count is why ShowInfo caps special properties at four.
    /// </summary>
    private UILabel[] labSpPros = new UILabel[4];
    private UILabel[] labPrices = new UILabel[4];
    private UILabel labstate = null;
    private UILabel labnum = null;
    private UITexture texbg = null;
    private UITexture texicon = null;

    private GameObject objbtns = null;
    private GameObject objbtnjh = null;
    private GameObject objlabS = null;
    private GameObject objsprlock = null;
    private GameObject objgood = null;
    private Item_Good needgd = null;
    private UILabel needNum = null;

    private GameObject objEffect = null;
    private GameObject objqhRed = null;
    private GameObject objhlRed = null;
    private GameObject objfjRed = null;
    private GameObject objjhRed = null;

    /// <summary>
    /// Child panels opened by _Onclick. Each receives the relic currently held in swInfos.
    /// </summary>
    private UISwQH uiqh = null;
    private UISwFJ uifj = null;
    private UISwHL uihl = null;

    /// <summary>
    /// sSpropList holds the player's rolled special properties for the shown relic, and curHLInfos
    /// holds the configured rows. ShowInfo pairs the two lists by index.
    /// </summary>
    private List<SwPropertyBase> sSpropList = new List<SwPropertyBase>();
    /// <summary>
    /// The player's server record for swInfos. Its GetIsLock result chooses the activated layout or
    /// the activation layout, and sets the icon tint.
    /// </summary>
    private ServerSWInfo sSwInfos = new ServerSWInfo();
    /// <summary>
    /// The config list of relic types. Don't confuse it with swtypeList below, which is the pool of
    /// type buttons.
    /// </summary>
    private List<ShengWuType> swTypeList = new List<ShengWuType>();
    private List<SWHLInfos> curHLInfos = new List<SWHLInfos>();

    /// <summary>
    /// The relic and type currently drawn. ShowInfo, _OnClickType and SetMySwList all overwrite
    /// them, and _Onclick acts on swInfos.
    /// </summary>
    private ShengWuInfo swInfos = new ShengWuInfo();
    private ShengWuType swTeList = new ShengWuType();
    /// <summary>
    /// The requested texture names. The load callbacks compare each arriving texture against them,
    /// so a load that finishes after the selection changed is not shown.
    /// </summary>
    private string swIconName = string.Empty;
    private string swbgName = string.Empty;

    /// <summary>
    /// Results of the last ShowInfo activation check for jhType 2 and jhType 1. _Onclick reads them
    /// instead of recomputing, so they are only current once ShowInfo has drawn the relic being
    /// clicked.
    /// </summary>
    private uint cNum = 0;
    private bool isCanJh = false;

    //变量控制刷新
    public static bool IsRefreshUI = false;
    /// <summary>
    /// FixedUpdate polls these static flags, so code anywhere can set one to schedule work on the
    /// next physics step. IsRefreshUI redraws the detail view; IsReFreshItem re-raises the sub-list
    /// event.
    /// </summary>
    public static bool IsReFreshItem = false;
    public static bool IsHLMax = false;

    private UIPanel panel;
    private UITable table;
    private Transform Tween;
    private Transform ck;
    private GameObject objType;
    private GameObject objSw;


    /// <summary>
    /// Pools of list items. Entries are reused, and when the data shrinks the extra entries get
    /// value 0 instead of being destroyed.
    /// </summary>
    private List<UISw_Item_Type> swtypeList = new List<UISw_Item_Type>();
    private List<UISw_Item_goods> swgoodsList = new List<UISw_Item_goods>();

    /// <summary>
    /// Static, so the selected type id and relic id are shared by every instance and outlive the
    /// window. Hide resets both to 0.
    /// </summary>
    static int type = 0;
    static int subtype = 0;

    /// <summary>
    /// typelist is read from config once and never refreshed. sublist is rebuilt whenever
    /// SetMySwList runs for a positive type.
    /// </summary>
    static List<int> typelist;
    static List<int> sublist;

    void Init()
    {
        if (bInit)
            return;
        bInit = true;
        lablv = this.transform.FindChild("Lab_Lv").GetComponent<UILabel>();
        labname = this.transform.FindChild("Lab_name").GetComponent<UILabel>();

        labhp = this.transform.FindChild("Lab_hp").GetComponent<UILabel>();
        labatk = this.transform.FindChild("Lab_atk").GetComponent<UILabel>();
        labdef = this.transform.FindChild("Lab_def").GetComponent<UILabel>();

        labstate = this.transform.FindChild("btn_JH/lab_S").GetComponent<UILabel>();
        labnum = this.transform.FindChild("btn_JH/NeedGd/lab_num").GetComponent<UILabel>();

        for (int i = 0; i < 4; i++)
        {
            labSpPros[i] = this.transform.FindChild("pro_Info/Lab_pro" + (i + 1)).GetComponent<UILabel>();
            labPrices[i] = this.transform.FindChild("Price" + (i + 1) + "/Lab_Value").GetComponent<UILabel>();
        }

        texbg = this.transform.FindChild("Texture_BG").GetComponent<UITexture>();
        texicon = this.transform.FindChild("Tex_Icon").GetComponent<UITexture>();

        objbtns = this.transform.FindChild("btns").gameObject;
        objbtnjh = this.transform.FindChild("btn_JH").gameObject;
        objlabS = objbtnjh.transform.FindChild("lab_S").gameObject;
        objsprlock = objbtnjh.transform.FindChild("Spr_lock").gameObject;
        objgood = objbtnjh.transform.FindChild("NeedGd").gameObject;
        needgd = objbtnjh.transform.FindChild("NeedGd/Ngoods").GetComponent<Item_Good>();
        needNum = objbtnjh.transform.FindChild("NeedGd/lab_num").GetComponent<UILabel>();

        panel = this.transform.FindChild("panel_Btn").GetComponent<UIPanel>();
        table = panel.transform.FindChild("Tabel").GetComponent<UITable>();
        Tween = panel.transform.FindChild("Tween");
        ck = panel.transform.FindChild("Spr_Check");
        objType = panel.transform.FindChild("Btn_1").gameObject;
        objSw = panel.transform.FindChild("secondBtn").gameObject;

        objEffect = this.transform.FindChild("Frame/effect00").gameObject;
        objqhRed = objbtns.transform.FindChild("Btn_QH/SprRed").gameObject;
        objhlRed = objbtns.transform.FindChild("Btn_HL/SprRed").gameObject;
        objfjRed = objbtns.transform.FindChild("Btn_onKey/SprRed").gameObject;
        objjhRed = objbtnjh.transform.FindChild("Btn_OK/SprRed").gameObject;

        uiqh = this.transform.FindChild("UIShengwuQH").GetComponent<UISwQH>();
        uihl = this.transform.FindChild("UIShengwuHL").GetComponent<UISwHL>();
        uifj = this.transform.FindChild("UIShengwuFJ").GetComponent<UISwFJ>();

        // These defaults apply only on an instance's first Init, because bInit blocks later calls.
        // After Hide clears both statics, the next Show reaches ShowInfo with both at 0 and takes
        // its type-1 fallback.
        if (type == 0)
        {
            type = 1;
        }
        if (subtype == 0)
        {
            subtype = 101;
        }

        // InitEvent both registers and raises the two list events, so building the lists is part
        // of the first Init.
        InitEvent();
    }

    public override void Show()
    {
        Init();
        swTypeList = DataManager.Instance.shengwuConfig.swTypeList;
        // base.Show is skipped only when there is no config list and no type buttons have been
        // built yet.
        if (swTypeList == null && swtypeList.Count <= 0)
        {
            return;
        }
        ShowInfo();
        SetPriceValues();
        base.Show();
    }

    /// <summary>
    /// Scans every configured relic and returns true if any action is available. That means an
    /// affordable refine or upgrade on an activated relic, a met activation rule on an unactivated
    /// one, or any relic goods in the bag. It reads only config and player state, not this window's
    /// fields, so it works while the window is closed.
    /// </summary>
    public static bool HaveRedTip()
    {
        bool bRet = false;
        if (PlayerManager.Instance.MainPlayer == null)
            return false;

        if (!DataManager.Instance.FunctionCanUse((int)EProFunc.EPF_SHENGWU,false))
        {
            return false;
        }
        List<ShengWuType> swTypeList = DataManager.Instance.shengwuConfig.swTypeList;
        ShengWuInfo info = new ShengWuInfo();
        ServerSWInfo sInfo = new ServerSWInfo();
        if (swTypeList != null)
        {
            for (int i = 0; i < swTypeList.Count; i++)
            {
                if (swTypeList[i].swInfoList != null)
                {
                    for (int j = 0; j < swTypeList[i].swInfoList.Count; j++)
                    {
                        if (swTypeList[i].swInfoList[j].id > 0)
                        {
                            info = swTypeList[i].swInfoList[j];
                            sInfo = PlayerManager.Instance.MainPlayer.GetServerSwInfoByID(swTypeList[i].swInfoList[j].id);
                            if (sInfo == null)
                            {
                                // A relic with no server record ends the scan with false,
                                // discarding anything found on earlier relics.
                                return false;
                            }
                            if (sInfo.GetIsLock())
                            {
                                // bRet is sticky: once a relic sets it, later relics cannot clear
                                // it except through the restore below. Example: bRet is false and
                                // the bag covers this relic's refine cost, so bRet becomes true;
                                // if the relic is at max level, bRet returns to false.
                                bool bWasRet = bRet;
                                // With two or more refine entries, both the first and the second
                                // must be covered by bag counts; a third entry is not examined. A
                                // single entry needs only its own count, and an empty list sets
                                // nothing.
                                if (swTypeList[i].swInfoList[j].swhlList.Count >= 2)
                                {
                                    if (PlayerManager.Instance.MainPlayer.GetSameGoodsNum(swTypeList[i].swInfoList[j].swhlList[0].goodid) >= swTypeList[i].swInfoList[j].swhlList[0].needNum && PlayerManager.Instance.MainPlayer.GetSameGoodsNum(swTypeList[i].swInfoList[j].swhlList[1].goodid) >= swTypeList[i].swInfoList[j].swhlList[1].needNum)
                                    {
                                        bRet = true;
                                    }
                                }
                                else if (swTypeList[i].swInfoList[j].swhlList.Count > 0 && PlayerManager.Instance.MainPlayer.GetSameGoodsNum(swTypeList[i].swInfoList[j].swhlList[0].goodid) >= swTypeList[i].swInfoList[j].swhlList[0].needNum)
                                {
                                    bRet = true;
                                }

                                // If there is no level row for the server level, the upgrade check
                                // is skipped and the refine result stands.
                                SWlevelInfo slInfo = swTypeList[i].swInfoList[j].GetOneSWLvInfoByLv(sInfo.swLv);
                                if(slInfo != null)
                                {
                                    // At max level there is no upgrade cost to check, and the flag
                                    // drops only what this relic's refine check set.
                                    if (slInfo.lv < info.maxLv)
                                    {
                                        if (slInfo.swqhList.Count >= 2)
                                        {
                                            if (GameCurrency.GetCurrency(GetEMoneyListType(slInfo.swqhList[0].hbType)) >= slInfo.swqhList[0].nNum && GameCurrency.GetCurrency(GetEMoneyListType(slInfo.swqhList[1].hbType)) >= slInfo.swqhList[1].nNum)
                                            {
                                                bRet = true;
                                            }
                                        }
                                        else if (slInfo.swqhList.Count > 0 && GameCurrency.GetCurrency(GetEMoneyListType(slInfo.swqhList[0].hbType)) >= slInfo.swqhList[0].nNum)
                                        {
                                            bRet = true;
                                        }
                                    }
                                    else
                                    {
                                        bRet = bWasRet;
                                    }
                                }
                            }
                            else
                            {
                                // jhType selects the activation rule. 0 needs nothing. 1 needs
                                // relic jhGdID at level jhGdLv or higher. 2 needs needNum of
                                // goodid in the bag.
                                if (swTypeList[i].swInfoList[j].jhType == 0)
                                {
                                    bRet = true;
                                }
                                if (swTypeList[i].swInfoList[j].jhType == 1)
                                {
                                    ServerSWInfo gdInfo = PlayerManager.Instance.MainPlayer.GetServerSwInfoByID(swTypeList[i].swInfoList[j].jhGdID);
                                    if (gdInfo != null && gdInfo.swLv >= swTypeList[i].swInfoList[j].jhGdLv)
                                    {
                                        bRet = true;
                                    }
                                }
                                if (swTypeList[i].swInfoList[j].jhType == 2 && PlayerManager.Instance.MainPlayer.GetSameGoodsNum(swTypeList[i].swInfoList[j].goodid) >= swTypeList[i].swInfoList[j].needNum)
                                {
                                    bRet = true;
                                }
                            }
                        }
                    }
                }
            }
        }
        // Owning any relic goods lights the tip, whatever the per-relic checks found.
        if (PlayerManager.Instance.MainPlayer.GetShengWuGoodsList().Count > 0)
        {
            bRet = true;
        }
        return bRet;
    }

    /// <summary>
    /// Picks the relic to draw and fills every widget for it. A positive subtype names the relic
    /// directly and its type is looked up from it. Otherwise the selected type is searched, or type
    /// 1 when no type is selected. This must run after Init, since it writes to the widgets Init
    /// found.
    /// </summary>
    void ShowInfo()
    {
        if (subtype > 0)
        {
            int ptype = PlayerManager.Instance.MainPlayer.GetSWTypeByInfoID(subtype);
            swInfos = DataManager.Instance.GetOneSWInfoByID(ptype, subtype);
            swTeList = DataManager.Instance.GetSwTypeByID(ptype);
        }
        else
        {
            if (type > 0)
            {
                swTeList = DataManager.Instance.GetSwTypeByID(type);
                // If none of the type's relics is activated, the else branch leaves swInfos on the
                // first relic. With an empty list, swInfos keeps whatever was drawn before.
                for (int j = 0; j < swTeList.swInfoList.Count; j++)
                {
                    if (PlayerManager.Instance.MainPlayer.GetSWIsLockByID(swTeList.swInfoList[j].id))
                    {
                        // The first activated relic wins, and the widgets below are drawn for it.
                        swInfos = DataManager.Instance.GetOneSWInfoByID(type, swTeList.swInfoList[j].id);
                        break;
                    }
                    else
                    {
                        swInfos = swTeList.swInfoList[0];
                    }
                }
            }
            else
            {
                swTeList = DataManager.Instance.GetSwTypeByID(1);
                for (int j = 0; j < swTeList.swInfoList.Count; j++)
                {
                    if (PlayerManager.Instance.MainPlayer.GetSWIsLockByID(swTeList.swInfoList[j].id))
                    {
                        swInfos = DataManager.Instance.GetOneSWInfoByID(1, swTeList.swInfoList[j].id);
                        break;
                    }
                    else
                    {
                        swInfos = swTeList.swInfoList[0];
                    }
                }
            }

        }

        if (swInfos == null)
        {
            return;
        }

        sSwInfos = PlayerManager.Instance.MainPlayer.GetServerSwInfoByID(swInfos.id);
        labname.text = DataManager.Instance.GetString(swInfos.nameId);

        // Level 0 is read as level 1 so that GetOneSWLvInfoByLv finds a row. lvinfo is then used
        // without a null check, so config needs a row for each reachable level.
        if (sSwInfos.swLv == 0)
        {
            sSwInfos.swLv = 1;
        }

        SWlevelInfo lvinfo = swInfos.GetOneSWLvInfoByLv(sSwInfos.swLv);

        labhp.text = lvinfo.GetSWProValueByType((int)EShengWuEffectProperty.ESWEP_HP).ToString();
        labatk.text = lvinfo.GetSWProValueByType((int)EShengWuEffectProperty.ESWEP_ATK).ToString();
        labdef.text = lvinfo.GetSWProValueByType((int)EShengWuEffectProperty.ESWEP_DEF).ToString();

        if (sSwInfos.GetIsLock())
        {
            if (sSwInfos.swLv >= swInfos.maxLv)
            {
                lablv.text = DataManager.Instance.GetString(900222);
                objqhRed.SetActive(false);
            }
            else
            {
                // Below max level, the red dot on the upgrade button follows the same currency
                // rule as HaveRedTip.
                lablv.text = string.Format(DataManager.Instance.GetString(900267), sSwInfos.swLv);
                if (lvinfo.swqhList.Count >= 2)
                {
                    objqhRed.SetActive(GameCurrency.GetCurrency(GetEMoneyListType(lvinfo.swqhList[0].hbType)) >= lvinfo.swqhList[0].nNum && GameCurrency.GetCurrency(GetEMoneyListType(lvinfo.swqhList[1].hbType)) >= lvinfo.swqhList[1].nNum);
                }
                else
                {
                    // This branch indexes swqhList[0] directly, so every level row below max must
                    // list at least one upgrade cost.
                    objqhRed.SetActive(GameCurrency.GetCurrency(GetEMoneyListType(lvinfo.swqhList[0].hbType)) >= lvinfo.swqhList[0].nNum);
                }
            }
            sSpropList = PlayerManager.Instance.MainPlayer.GetSWProListByID(swInfos.id);
            curHLInfos = swInfos.hlProInfo.proList;
            int value = 0;
            // Props are drawn only when both lists fit the four label rows. Server prop i is
            // paired with config row i, which needs curHLInfos to be at least as long as
            // sSpropList. A row whose types differ keeps its previous text.
            if (sSpropList.Count <= 4 && curHLInfos.Count <= 4)
            {
                for (int i = 0; i < sSpropList.Count; i++)
                {
                    if (sSpropList[i].Type == curHLInfos[i].type && sSpropList[i].Value > 0)
                    {
                        // The roll as a whole percent of the row maximum, truncated. Example:
                        // Value 150 and MaxVa 500 give 30, which is BLUE, shown with "(30%)".
                        // Value 1 of 500 truncates to 0, which is WHITE.
                        value = (int)(sSpropList[i].Value / (float)curHLInfos[i].MaxVa * 100);
                        if (IsFloatByType(sSpropList[i].Type))
                        {
                            // Percentage-type props are stored in tenths, so Value/10 is printed
                            // with a percent sign.
                            labSpPros[i].text = string.Format((MyColor.SetColor(string.Format(DataManager.Instance.GetString(curHLInfos[i].pLanID), (sSpropList[i].Value / 10) + "%"), (EMyColor)GetLabColorByValue(value)) + "(" + value + "%)"));
                        }
                        else
                        {
                            labSpPros[i].text = string.Format((MyColor.SetColor(string.Format(DataManager.Instance.GetString(curHLInfos[i].pLanID), sSpropList[i].Value), (EMyColor)GetLabColorByValue(value)) + "(" + value + "%)"));
                        }
                    }
                    // A zero roll is drawn in gray from the row's IVa value, followed by the
                    // 900271 string.
                    if (sSpropList[i].Type == curHLInfos[i].type && sSpropList[i].Value == 0)
                    {
                        if (IsFloatByType(curHLInfos[i].type))
                        {
                            labSpPros[i].text = MyColor.SetColor(string.Format(DataManager.Instance.GetString(curHLInfos[i].pLanID), (curHLInfos[i].IVa / 10) + "%" + DataManager.Instance.GetString(900271)), EMyColor.GRAY);
                        }
                        else
                        {
                            labSpPros[i].text = MyColor.SetColor(string.Format(DataManager.Instance.GetString(curHLInfos[i].pLanID), curHLInfos[i].IVa + DataManager.Instance.GetString(900271)), EMyColor.GRAY);
                        }
                    }
                }
            }

            if (swInfos.swhlList.Count >= 2)
            {
                objhlRed.SetActive(PlayerManager.Instance.MainPlayer.GetSameGoodsNum(swInfos.swhlList[0].goodid) >= swInfos.swhlList[0].needNum && PlayerManager.Instance.MainPlayer.GetSameGoodsNum(swInfos.swhlList[1].goodid) >= swInfos.swhlList[1].needNum);
            }
            else
            {
                // With one refine entry, swhlList[0] is indexed directly, so an activated relic
                // needs at least one refine entry.
                objhlRed.SetActive(PlayerManager.Instance.MainPlayer.GetSameGoodsNum(swInfos.swhlList[0].goodid) >= swInfos.swhlList[0].needNum);
            }

            objfjRed.SetActive(PlayerManager.Instance.MainPlayer.GetShengWuGoodsList().Count > 0);
        }
        else
        {
            // For an unactivated relic, exactly four config rows are read, which requires proList
            // to have at least four entries. Rows with type 0 keep their old text.
            lablv.text = string.Format(DataManager.Instance.GetString(900267), 0);

            curHLInfos = swInfos.hlProInfo.proList;
            for (int j = 0; j < 4; j++)
            {
                if (curHLInfos[j].type > 0)
                {
                    if (IsFloatByType(curHLInfos[j].type))
                    {
                        labSpPros[j].text = MyColor.SetColor(string.Format(DataManager.Instance.GetString(curHLInfos[j].pLanID), (curHLInfos[j].IVa / 10) + "%" + DataManager.Instance.GetString(900271)), EMyColor.GRAY);
                    }
                    else
                    {
                        labSpPros[j].text = MyColor.SetColor(string.Format(DataManager.Instance.GetString(curHLInfos[j].pLanID), curHLInfos[j].IVa + DataManager.Instance.GetString(900271)), EMyColor.GRAY);
                    }
                }
            }

            if (swInfos.jhType == 1)
            {
                labstate.text = DataManager.Instance.GetString(swInfos.jhLanguge);
                ServerSWInfo swnfo = PlayerManager.Instance.MainPlayer.GetServerSwInfoByID(swInfos.jhGdID);
                // Stored for Btn_OK. A missing prerequisite record counts as not met.
                isCanJh = swnfo != null && swnfo.swLv >= swInfos.jhGdLv;
                objsprlock.SetActive(!isCanJh);
                objjhRed.SetActive(isCanJh);
            }

            if (swInfos.jhType == 2)
            {
                GoodsData goods = GoodsManager.Instance.GetGoods(swInfos.goodid);
                needgd.SetData(goods);
                cNum = PlayerManager.Instance.MainPlayer.GetSameGoodsNum(goods.GoodsName);
                if (cNum >= swInfos.needNum)
                {
                    needNum.text = string.Format(cNum + "/" + swInfos.needNum);
                }
                else
                {
                    // [FF0000]...[-] is NGUI color markup. Example: 3 owned of 5 needed shows a
                    // red 3 followed by /5.
                    needNum.text = string.Format("[FF0000]" + cNum + "[-]/" + swInfos.needNum);
                }
                objsprlock.SetActive(cNum < swInfos.needNum);
                objjhRed.SetActive(cNum >= swInfos.needNum);
            }

            if (swInfos.jhType == 0)
            {
                objsprlock.SetActive(false);
                objjhRed.SetActive(true);
            }
        }

        // The two button groups are mutually exclusive. Activated relics get upgrade and refine;
        // unactivated ones get the activation button.
        objbtns.SetActive(sSwInfos.GetIsLock());
        objbtnjh.SetActive(!sSwInfos.GetIsLock());

        objlabS.SetActive(swInfos.jhType == 1);
        objgood.SetActive(swInfos.jhType == 2);
        objEffect.SetActive(sSwInfos.GetIsLock());

        swIconName = swInfos.texName;
        swbgName = swTeList.texBG;

        // Both textures load asynchronously through coroutines started on the App singleton.
        // LoadedHander and LoadedHander1 apply them when they arrive.
        UnitySingleton<App>.Instance.StartCoroutine(AssetBundleManager.loader.LoadTexture(swIconName, this.LoadedHander));
        UnitySingleton<App>.Instance.StartCoroutine(AssetBundleManager.loader.LoadTexture(swbgName, LoadedHander1));
    }

    /// <summary>
    /// Returns true for the property types displayed as a percentage, whose stored value is in
    /// tenths. Every other type prints its raw number.
    /// </summary>
    bool IsFloatByType(int type)
    {
        bool bRet = false;
        switch (type)
        {
            case (int)EShengWuProperty.ESWP_TJXX:
            case (int)EShengWuProperty.ESWP_BSGL:
            case (int)EShengWuProperty.ESWP_SHGL:
            case (int)EShengWuProperty.ESWP_TKSH:
            case (int)EShengWuProperty.ESWP_TKSH2:
            case (int)EShengWuProperty.ESWP_TKSH3:
            case (int)EShengWuProperty.ESWP_CHSH:
            case (int)EShengWuProperty.ESWP_CHXX:
            case (int)EShengWuProperty.ESWP_YSZJ:
            case (int)EShengWuProperty.ESWP_PFYC:
            case (int)EShengWuProperty.ESWP_JNFT:
            case (int)EShengWuProperty.ESWP_YSGLSC:
            case (int)EShengWuProperty.ESWP_YSWFSH:
            case (int)EShengWuProperty.ESWP_YSMFSH:
            case (int)EShengWuProperty.ESWP_YSBHJD:
                bRet = true;
                break;
            default:
                break;
        }
        return bRet;
    }

    /// <summary>
    /// Maps a whole percent to a text color in bands: 1–20 GREEN, 21–40 BLUE, 41–60 PURPLE, 61–80
    /// ORANGE, above 80 RED. Zero or negative gives WHITE.
    /// </summary>
    int GetLabColorByValue(int value)
    {
        if (value > 0 && value <= 20)
        {
            return (int)EMyColor.GREEN;
        }
        else if (value > 20 && value <= 40)
        {
            return (int)EMyColor.BLUE;
        }
        else if (value > 40 && value <= 60)
        {
            return (int)EMyColor.PURPLE;
        }
        else if (value > 60 && value <= 80)
        {
            return (int)EMyColor.ORANGE;
        }
        else if (value > 80)
        {
            return (int)EMyColor.RED;
        }
        return (int)EMyColor.WHITE;
    }

    /// <summary>
    /// Refreshes the four currency counters. It calls Init itself because FixedUpdate can reach it
    /// without Show.
    /// </summary>
    void SetPriceValues()
    {
        Init();
        labPrices[0].text = GameCurrency.GetCurrency(EMoneyList.EML_SWHB1).ToString();
        labPrices[1].text = GameCurrency.GetCurrency(EMoneyList.EML_SWHB2).ToString();
        labPrices[2].text = GameCurrency.GetCurrency(EMoneyList.EML_SWHB3).ToString();
        labPrices[3].text = GameCurrency.GetCurrency(EMoneyList.EML_SWHB4).ToString();
    }

    void LoadedHander(AssetBundleLoadAssetOperation request)
    {
        // Unity's overloaded equality makes this true for a destroyed component, so a load that
        // finishes after the window is gone is dropped.
        if (this == null || request == null) return;

        var tex = request.GetAsset<Texture>();
        // Only the icon still requested is applied. Its tint is white if sSwInfos is activated
        // when the texture arrives, and gray otherwise.
        if (tex != null && tex.name == swIconName)
        {
            texicon.mainTexture = tex;
            texicon.enabled = true;
            if (sSwInfos.GetIsLock())
            {
                texicon.color = Color.white;
            }
            else
            {
                texicon.color = Color.gray;
            }
        }
        else if (tex != null && tex.name != swIconName)
        {
            GameObject.DestroyImmediate(tex, true);
        }
    }

    void LoadedHander1(AssetBundleLoadAssetOperation request)
    {
        if (this == null || request == null) return;

        var tex = request.GetAsset<Texture>();
        // Only the background still requested is applied.
        if (tex != null && tex.name == swbgName)
        {
            texbg.mainTexture = tex;
            texbg.enabled = true;
        }
        else if (tex != null && tex.name != swIconName)
        {
            GameObject.DestroyImmediate(tex, true);
        }
    }

    void Awake()
    {
        Init();
    }

    void Update()
    {
        // Passes this window's id to UIEvent.DoEvent every frame. The list handlers registered in
        // InitEvent are reached only through UIEvent.
        UIEvent.DoEvent(UI_ID_NAME.UIShengWu);
    }

    /// <summary>
    /// Binds UISw_UpdateType to SetMySwType and UISw_UpdateSubList to SetMySwList, then raises
    /// both.
    /// </summary>
    public void InitEvent()
    {
        UIEvent.InitEvent(UI_ID_NAME.UIShengWu, MyUIEvent.UISw_UpdateType, SetMySwType);
        UIEvent.InitEvent(UI_ID_NAME.UIShengWu, MyUIEvent.UISw_UpdateSubList, SetMySwList);

        UIEvent.UpdateEvent(UI_ID_NAME.UIShengWu, MyUIEvent.UISw_UpdateType);
        UIEvent.UpdateEvent(UI_ID_NAME.UIShengWu, MyUIEvent.UISw_UpdateSubList);
    }

    /// <summary>
    /// Builds the type buttons from the cached type ids, then lets the table lay them out.
    /// </summary>
    void SetMySwType()
    {
        Init();
        if(typelist == null)
        {
            typelist = DataManager.Instance.shengwuConfig.SwTypeList();
        }
        SetInstantiateInfo1(objType, table.transform, typelist, swtypeList);

        table.Reposition();
    }

    /// <summary>
    /// Rebuilds the sub-list for the selected type and opens it under that type's button, or closes
    /// it when type is 0. A type missing from config, or one with id 0, returns before anything is
    /// redrawn.
    /// </summary>
    void SetMySwList()
    {
        Init();
        
        if (type > 0)
        {
            swTeList = DataManager.Instance.GetSwTypeByID(type);
            if (swTeList == null)
            {
                return;
            }
            if (swTeList.id == 0)
            {
                return;
            }
            sublist = swTeList.GetSwList();
        }
        else
        {
            sublist = null;
        }
        
        // SetInstantiateInfo2 reads swTeList, so swTeList must be set first. With type 0, sublist
        // is null and every existing item gets value 0.
        SetInstantiateInfo2(objSw, Tween, sublist, swgoodsList);

        // The Tween container is moved under the selected type button so the sub-list opens below
        // it. Play(true) opens it and Play(false) closes it, restarting from the start because of
        // resetOnPlay.
        Transform tran = GetTran(swtypeList,type);
        if (tran != null)
        {
            UIPlayTween tween = tran.GetComponent<UIPlayTween>();
            tween.resetOnPlay = true;

            if (type > 0)
            {
                Tween.parent = tran;
                Tween.localPosition = Vector3.zero;
                tween.Play(true);
            }
            else
            {
                tween.Play(false);
            }
        }

        Tween.gameObject.SetActive(type > 0);
        // ChcekItem runs after the items are rebuilt so that GetTran finds the current relic's
        // item.
        ChcekItem();
        table.Reposition();
    }

    /// <summary>
    /// Fills a pool from a list of ids. The first n items are reused or created from the template
    /// under pa; surplus items get value 0. Example: with 5 items and 3 ids, items 0–2 get ids 0–2
    /// and items 3–4 get value 0, with none destroyed.
    /// </summary>
    void SetInstantiateInfo1<T> (GameObject obj, Transform pa, List<int> list, List<T> items) where T : UISw_Item_Base
    {
        int i = 0;
        int n = 0;
        if (list != null)
        {
            n = list.Count;
        }
        for (i = 0; i < n; ++i)
        {
            T item;
            if (i < items.Count)
            {
                item = items[i];
                item.SetData(list[i], i, DataManager.Instance.GetSwTypeByID(list[i]));

            }
            else
            {
                item = GameObject.Instantiate(obj).GetComponent<T>();
                items.Add(item);

                item.transform.parent = pa;
                item.transform.localScale = Vector3.one;
                item.SetData(list[i], i, DataManager.Instance.GetSwTypeByID(list[i]));
            }
        }

        for (; i < items.Count; ++i)
        {
            items[i].SetData(0, i, DataManager.Instance.GetSwTypeByID(0));
        }
    }

    /// <summary>
    /// Same pooling as SetInstantiateInfo1, but each item's data comes from swTeList, so it shows
    /// relics of the current type.
    /// </summary>
    void SetInstantiateInfo2<T>(GameObject obj, Transform pa, List<int> list, List<T> items) where T : UISw_Item_Base
    {
        int i = 0;
        int n = 0;
        if (list != null)
        {
            n = list.Count;
        }
        for (i = 0; i < n; ++i)
        {
            T item;
            if (i < items.Count)
            {
                item = items[i];
                item.SetData(list[i], i,swTeList.GetOneSWInfoByID(list[i]));
            }
            else
            {
                item = GameObject.Instantiate(obj).GetComponent<T>();
                items.Add(item);

                item.transform.parent = pa;
                item.transform.localScale = Vector3.one;
                item.SetData(list[i], i,swTeList.GetOneSWInfoByID(list[i]));
            }
        }

        for (; i < items.Count; ++i)
        {
            items[i].SetData(0, i,swTeList.GetOneSWInfoByID(0));
        }
    }

    /// <summary>
    /// Returns the transform of the first item whose value matches, or null when none does.
    /// </summary>
    Transform GetTran<T>(List<T> list, int value) where T : UISw_Item_Base
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].value == value)
            {
                return list[i].transform;
            }
        }
        return null;
    }

    /// <summary>
    /// Moves the check mark onto the selected item and shows it only for a positive value. If the
    /// item isn't found, the mark is hidden.
    /// </summary>
    void SetSelectSpr(Transform spr, Transform pa, int value)
    {
        if (spr != null && pa != null)
        {
            spr.parent = pa;
            spr.localPosition = Vector3.zero;
            spr.localScale = Vector3.one;
            
            spr.gameObject.SetActive(value > 0);
        }
        else
        {
            spr.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Only a positive subtype moves the check mark. With subtype 0 the mark stays where it was.
    /// </summary>
    void ChcekItem()
    {
        if (swgoodsList != null)
        {
            if (subtype > 0)
            {
                SetSelectSpr(ck, GetTran(swgoodsList, subtype), subtype);
            }
        }
    }

    /// <summary>
    /// Clicking the open type closes it by setting type to 0. Clicking another type opens it and
    /// selects its first activated relic, or its first relic when none is activated.
    /// </summary>
    public void _OnClickType(UISw_Item_Base item)
    {
        if (item.value == type)
        {
            if (type == 0) return;
            type = 0;
            SelectTypeList();
        }
        else
        {
            type = item.value;
            // SelectSubList writes the type id into subtype and raises the sub-list event. The
            // loop below replaces subtype with a relic id before this method returns.
            SelectSubList(item.value);
            
            swTeList = DataManager.Instance.GetSwTypeByID(type);
            for (int j = 0; j < swTeList.swInfoList.Count; j++)
            {
                if (PlayerManager.Instance.MainPlayer.GetSWIsLockByID(swTeList.swInfoList[j].id))
                {
                    swInfos = DataManager.Instance.GetOneSWInfoByID(type, swTeList.swInfoList[j].id);
                    subtype = swInfos.id;
                    ChcekItem();
                    // The redraw is deferred: FixedUpdate calls ShowInfo on its next step.
                    IsRefreshUI = true;
                    return;
                }
                else
                {
                    swInfos = swTeList.swInfoList[0];
                    subtype = swInfos.id;
                }

            }
            ChcekItem();
            IsRefreshUI = true;
        }
    }

    /// <summary>
    /// Selects a relic directly. The check mark moves now, and the detail view redraws on the next
    /// FixedUpdate.
    /// </summary>
    public void _OnClickSubType(UISw_Item_Base item)
    {
        subtype = item.value;
        ChcekItem();
        IsRefreshUI = true;
    }

    /// <summary>
    /// Rebuilds the type buttons and clears the relic selection, which closes the sub-list.
    /// </summary>
    public static void SelectTypeList()
    {
        UIEvent.UpdateEvent(UI_ID_NAME.UIShengWu, MyUIEvent.UISw_UpdateType);
        SelectSubList(0);
    }

    /// <summary>
    /// Net effect: subtype becomes _type and the sub-list event is raised. The only early exit is
    /// when both are already 0.
    /// </summary>
    public static void SelectSubList(int _type)
    {
        if (subtype == _type)
        {
            if (subtype == 0) return;
            subtype = 0;
        }
        subtype = _type;
        UIEvent.UpdateEvent(UI_ID_NAME.UIShengWu, MyUIEvent.UISw_UpdateSubList);
    }

    /// <summary>
    /// A static map from button name to action code, built on the first click. Unknown names do
    /// nothing.
    /// </summary>
    static Dictionary<string, int> mn;
    public void _Onclick(string name)
    {
        if (name == null)
            return;
        if(mn == null)
        {
            mn = new Dictionary<string, int>(4);
            mn.Add("Btn_OK", 0);
            mn.Add("Btn_QH", 1);
            mn.Add("Btn_HL", 2);
            mn.Add("Btn_onKey", 3);
        }
        int ename;
        if(mn.TryGetValue(name,out ename))
        {
            switch(ename)
            {
                case 0:
                    // For jhType 1 or 2 with the requirement unmet, nothing happens and no tip is
                    // shown. Any other positive jhType shows tip 900273.
                    if(swInfos.jhType > 0)
                    {
                        if(swInfos.jhType == 1)
                        {
                            if (isCanJh)
                            {
                                _SendJHMsg();//激活
                            }
                        }
                        else if(swInfos.jhType == 2)
                        {
                            if (cNum >= swInfos.needNum)
                            {
                                _SendJHMsg();//激活
                            }
                        }
                        else
                        {
                            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(900273));
                            return;
                        }
                    }
                    else if(swInfos.jhType == 0)
                    {
                        _SendJHMsg();//激活
                    }
                    else
                    {
                        UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(900273));
                        return;
                    }
                    break;
                case 1:
                    // Opens the upgrade panel with the shown relic and its current level.
                    uiqh.ShowUI(swInfos,sSwInfos.swLv);
                    break;
                case 2:
                    uihl.ShowUI(swInfos);
                    break;
                case 3:
                    // The Btn_onKey panel opens only when the player owns relic goods. Otherwise
                    // tip 900276 is shown.
                    if(PlayerManager.Instance.MainPlayer.GetShengWuGoodsList().Count == 0)
                    {
                        UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(900276));
                        return;
                    }
                    uifj.ShowUI();
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Sends the activation request for the shown relic's id. Nothing local changes here.
    /// </summary>
    void _SendJHMsg()
    {
        MSGC2S_SHENGWU_ACTIVATE msg = new MSGC2S_SHENGWU_ACTIVATE();
        msg.index = swInfos.id;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }

    /// <summary>
    /// Maps the four EDIT_SWHB item types to their EML_SWHB currencies. Any other type maps to
    /// EML_MAX.
    /// </summary>
    public static EMoneyList GetEMoneyListType(int type)
    {
        if(type == (int)EDataItemType.EDIT_SWHB1)
        {
            return EMoneyList.EML_SWHB1;
        }
        if (type == (int)EDataItemType.EDIT_SWHB2)
        {
            return EMoneyList.EML_SWHB2;
        }
        if (type == (int)EDataItemType.EDIT_SWHB3)
        {
            return EMoneyList.EML_SWHB3;
        }
        if (type == (int)EDataItemType.EDIT_SWHB4)
        {
            return EMoneyList.EML_SWHB4;
        }
        return EMoneyList.EML_MAX;
    }

    public void ShowHelp()
    {
        UnitySingleton<UIManager>.Instance.ShowHelp(11100058,100242);
    }

    /// <summary>
    /// Clearing the statics makes the next ShowInfo fall back to type 1, because Init's defaults do
    /// not run again.
    /// </summary>
    public override void Hide()
    {
        type = 0;
        subtype = 0;
        base.Hide();
    }

    /// <summary>
    /// Consumes each flag before acting on it, so one set produces one redraw.
    /// </summary>
    void FixedUpdate()
    {
        if (IsRefreshUI)
        {
            IsRefreshUI = false;
            ShowInfo();
            SetPriceValues();
        }

        if (IsReFreshItem)
        {
            IsReFreshItem = false;
            // Calling SelectSubList with the unchanged subtype re-raises the sub-list event,
            // rebuilding the items. With subtype 0 it does nothing.
            SelectSubList(subtype);
        }
    }
}
