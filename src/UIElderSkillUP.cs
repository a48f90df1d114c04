/*
 * The panel for levelling an elder's enchantments (up to three tabs). Show loads the elder and
 * selects tab 1. SetCheck then calls ShowEnchantInfo, which reads the current and next level rows.
 * It fills name, effect, requirement and cost labels, and records in ErrorType the last failed
 * requirement. DisposUpMatal sets up the optional or mandatory material and the success ratio, and
 * the five-entry chooser adjusts that choice through ClickCUG. UpSkill either reports the stored
 * error, asks for confirmation when the ratio is low, or sends the level-up message. Other code
 * signals results through the static flags, which FixedUpdate polls.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIElderSkillUP : MonoBehaviour
{
    private bool bInit = false;

    /// <summary>
    /// Set above 0 by other code after a level-up succeeds. FixedUpdate then clears it and
    /// refreshes the levels.
    /// </summary>
    public static int upSkillResult = 0;
    /// <summary>
    /// Set by other code and polled once in FixedUpdate: 1 clears the chosen material, 2 opens the
    /// material chooser, and the flag then returns to 0.
    /// </summary>
    public static int UpGoodState = 0;

    /// <summary>
    /// Enchant ID of the checked tab, sent as nPotenID.
    /// </summary>
    private int curShowEnchant = 0;
    /// <summary>
    /// One-based tab position, with 0 meaning none. Hide resets it to 0 so the SetCheck(1) in Show
    /// is not skipped.
    /// </summary>
    private int curCheckPos = 0;

    private UILabel labSkillName;
    private UILabel labEnchantName;

    private UILabel labCAffect;
    private UILabel labNAffect;
    
    private UILabel labUpNeed;
    private UILabel labUpCost;
    private UILabel labMyLilian;
    
    private UISprite sprIcon;

    private UILabel labSuccessRatio;
    private GameObject btnUp;

    private ItemElserSkillG itemGood;
   

    private ItemElderEnchant[] itemEns = new ItemElderEnchant[3];
    private ItemElderChoseBook[] itemUB = new ItemElderChoseBook[5];


    private ElderInfo ei;
    /// <summary>
    /// 0 means ready. 1 is role level too low, 2 is prerequisite enchant too low, 3 is not enough
    /// lilian, 4 is mandatory material short, and 5 is already at max level. Later checks overwrite
    /// earlier ones.
    /// </summary>
    private int ErrorType = 0;
    /// <summary>
    /// Ratio in hundredths, shown divided by 100: 7500 displays as 75.
    /// </summary>
    private int CurUpRatio = 0;

    private string strErrorTip = string.Empty;

    /// <summary>
    /// Recommended material index, taken from the next level's CommandIndex. Its count and added
    /// ratio are filled in DisposUpMatal for the low-ratio prompt.
    /// </summary>
    private int reCommonStuff;

    private int reCommonCout;
    private int reCommonRatio;

    public UIElderSkillUP()
    {

    }

    /// <summary>
    /// Also caches the chooser panel and its five book rows, which ShowEnchantInfo and the chooser
    /// methods use. Show must therefore run before any of them.
    /// </summary>
    private void InitComponnet()
    {
        if (bInit)
            return;
        bInit = true;

        labSkillName = transform.FindChild("LabSName").GetComponent<UILabel>();
        labEnchantName = transform.FindChild("LabEnchantName").GetComponent<UILabel>();

        labCAffect = transform.FindChild("LabCurLvAffect").GetComponent<UILabel>();
        labNAffect = transform.FindChild("LabNextLvAffect").GetComponent<UILabel>();

        labUpNeed = transform.FindChild("LabUpNeed").GetComponent<UILabel>();
        labUpCost = transform.FindChild("LabUpCostLilian").GetComponent<UILabel>();
        labMyLilian = transform.FindChild("LabMyLilian").GetComponent<UILabel>();

        sprIcon = transform.FindChild("sprSIcon").GetComponent<UISprite>();

        labSuccessRatio = transform.FindChild("LabSusccesRatio").GetComponent<UILabel>();

        btnUp = transform.FindChild("Btn_Up").gameObject;

        itemGood = transform.FindChild("ItemEGoods").GetComponent<ItemElserSkillG>();

        for (int i = 0; i < 3; i++ )
        {
            itemEns[i] = transform.FindChild("Item_Enchant" + (i + 1)).GetComponent<ItemElderEnchant>();
        }


        objChooseUpG = transform.FindChild("ObjUpGood").gameObject;
        uiSV = objChooseUpG.transform.FindChild("Pan").GetComponent<UIPanel>();

        for (int i = 0; i < 5; i++ )
        {
            itemUB[i] = uiSV.transform.FindChild("Grid/Item_CBook"+(i+1)).GetComponent<ItemElderChoseBook>();
        }
    
    }

    /// <summary>
    /// Returns early if the tab is already checked. A value outside 1–3 unchecks every tab and
    /// shows no enchant info.
    /// </summary>
    private void SetCheck(int ct)
    {
        if (ct == curCheckPos)
        {
            return;
        }

        curCheckPos = ct;

        for (int i = 0; i < 3; i++ )
        {
            itemEns[i].SetCheck(ct == i + 1);
            if (i + 1 == ct)
            {
                curShowEnchant = itemEns[i].ElderEnchantID;
                ShowEnchantInfo(curShowEnchant);
            }
        }
    }


    /// <summary>
    /// If the elder is not found, the method returns without activating the panel.
    /// </summary>
    public void Show(uint ElderID)
    {

        InitComponnet();
        curShowEnchant = 0;
        UseUpGoodIndex = 0;
     
        ei = null;
        ei = UnitySingleton<DataManager>.Instance.GetElderByEID(ElderID);
        if (null == ei)
        {
            return;
        }

        sprIcon.spriteName = ei.SkillIconName;
        labSkillName.text = UnitySingleton<DataManager>.Instance.GetString(ei.SkillName);

        for (int i = 0; i < 3; i++ )
        {
            if (i < ei.enchant.Count)
            {
                // GetOneEnchant takes a one-based index, so i + 1 is passed.
                itemEns[i].SetData((int)ElderID,ei.GetOneEnchant(i + 1));
            }
            else
            {
                itemEns[i].Hide();
            }
        }

        // Refreshes the info only if curCheckPos is not already 1, so it relies on Hide having
        // reset it.
        SetCheck(1);

        gameObject.SetActive(true);
    }

    private void RefreshEnchantItem()
    {
        for (int i = 0; i < 3; i++ )
        {
            itemEns[i].RefreshLvData();
        }
    }

    /// <summary>
    /// NeedCZ false keeps the selected material, as FixedUpdate needs after a successful level-up.
    /// </summary>
    private void ShowEnchantInfo(int EnchantID,bool NeedCZ = true)
    {
        int curEnchantLv = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetElderEnchantLv((int)ei.ElderID,EnchantID);


        reCommonStuff = 0;
        reCommonCout = 0;
        reCommonRatio = 0;
    
        if (NeedCZ)
        {
            UseUpGoodIndex = 0;
        }

        ElderEnchant CurentLvInfo = ei.GetEnchantLvInfo(EnchantID, curEnchantLv);
        // A level above 0 with no table row stops here and leaves the labels unchanged.
        if (null == CurentLvInfo && curEnchantLv > 0)
        {
            return;
        }

        strErrorTip = string.Empty;

        CloseChooseUpGoodUI();

        ElderEnchant NextLvInfo = ei.GetEnchantLvInfo(EnchantID, curEnchantLv + 1);

        // At level 0 with no level-1 row there is nothing to show.
        if (null == CurentLvInfo && null == NextLvInfo)
        {
            return;
        }

        // At level 0 there is no current row, so the name and max level come from the next row.
        if (0 == curEnchantLv)
        {
            labCAffect.text = UnitySingleton<DataManager>.Instance.GetString(501040);
          
            labEnchantName.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501039),
                 UnitySingleton<DataManager>.Instance.GetString(NextLvInfo.NameIndex), curEnchantLv, NextLvInfo.MaxLv);
        }
        else
        {
            labEnchantName.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501039),
                UnitySingleton<DataManager>.Instance.GetString(CurentLvInfo.NameIndex), curEnchantLv, CurentLvInfo.MaxLv);


            labCAffect.text = CurentLvInfo.GetEnchantLvDesc();
        }

        btnUp.SetActive(null != NextLvInfo);

        // At max level the button is hidden, the cost shows 0, and ErrorType 5 makes UpSkill show
        // the max-level tip.
        if (null == NextLvInfo)
        {
            itemGood.Hide();

            labSuccessRatio.text = string.Empty;
            CurUpRatio = 0;

            labUpNeed.text = string.Empty;
            labUpCost.text = "0";

            labMyLilian.text = GameCurrency.GetCurrency(EMoneyList.EML_LILIAN).ToString();
            labMyLilian.color = Color.white;
            labNAffect.text = UnitySingleton<DataManager>.Instance.GetString(100102);
            ErrorType = 5;
            return;
        }

        ErrorType = 0;

        BaseUpRadio = NextLvInfo.BaseRatio;
        CurUpRatio = BaseUpRadio;

        reCommonStuff = NextLvInfo.CommandIndex;

        labSuccessRatio.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501045), (int)(BaseUpRadio / 100.0f));
        // DesStr is split on the full-width comma, and the pieces become the format arguments of
        // the description.
        labNAffect.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(NextLvInfo.DescID), NextLvInfo.DesStr.Split(new char[]{'，'}));


        string strNeedAffect = string.Empty;

        // The requirement checks run in order, and each failing check overwrites ErrorType and
        // strErrorTip. Lilian (3) therefore wins over prerequisite (2), which wins over role level
        // (1), and a short mandatory material (4) in DisposUpMatal wins over all.
        if (NextLvInfo.NeedRoleLevel > 0)
        {
            ErrorType = UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel < NextLvInfo.NeedRoleLevel  ? 1 : 0;
            // NGUI colour tags: red for an unmet requirement, green for a met one, and [-] closes
            // the colour.
            strNeedAffect += ErrorType != 0 ? ("[ff0000]" + string.Format(UnitySingleton<DataManager>.Instance.GetString(501041), NextLvInfo.NeedRoleLevel)) : ("[00ff00]" + string.Format(UnitySingleton<DataManager>.Instance.GetString(501041), NextLvInfo.NeedRoleLevel));
            strNeedAffect += "[-]\n";
            if (ErrorType == 1)
            {
                strErrorTip = string.Format(UnitySingleton<DataManager>.Instance.GetString(501052), NextLvInfo.NeedRoleLevel);
            }
        }

        if (NextLvInfo.PreEnchantID > 0)
        {
            int curPenchantlv = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetElderEnchantLv((int)ei.ElderID, NextLvInfo.PreEnchantID);

            string EnchantName = ei.GetOneEnchantName(NextLvInfo.PreEnchantID);

            // A met prerequisite keeps whatever ErrorType the role-level check left.
            ErrorType = curPenchantlv < NextLvInfo.PreEnchantLv ? 2 : ErrorType;

            strNeedAffect += ErrorType == 2 ? ("[ff0000]" + string.Format(UnitySingleton<DataManager>.Instance.GetString(501042), EnchantName, NextLvInfo.PreEnchantLv)) : ("[00ff00]" + string.Format(UnitySingleton<DataManager>.Instance.GetString(501042), EnchantName, NextLvInfo.PreEnchantLv));


            if (ErrorType == 2)
            {
                strErrorTip = string.Format(UnitySingleton<DataManager>.Instance.GetString(501053), EnchantName, NextLvInfo.PreEnchantLv);
            }

            strNeedAffect += "[-]\n";
        }

        labUpNeed.text = strNeedAffect;
        labUpCost.text = NextLvInfo.NeedLiLian.ToString();


        uint myLilian = GameCurrency.GetCurrency(EMoneyList.EML_LILIAN);

        labMyLilian.text = myLilian.ToString();

        ErrorType = myLilian < NextLvInfo.NeedLiLian ? 3 : ErrorType;

        if (ErrorType == 3)
        {
            strErrorTip = UnitySingleton<DataManager>.Instance.GetString(501054);
        }

        labMyLilian.color = ErrorType != 3 ? Color.white : Color.red;


        DisposUpMatal(NextLvInfo.elderUpG);
      
    }

    /// <summary>
    /// Zero entries hide the material slot. One entry is mandatory: it is always used, its ratio is
    /// added, and a shortage sets ErrorType 4. Two or more fill the chooser, note the recommended
    /// entry, and keep a prior selection only if it is still listed and the player holds enough.
    /// For example, BaseUpRadio 5000 plus UpaDDStuffRatio 2000 gives CurUpRatio 7000, shown as 70.
    /// </summary>
    private void DisposUpMatal(List<ElderUpGood> elderUpG)
    {

        if (0 == elderUpG.Count)
        {
            itemGood.Hide();
        }
        else if (1 == elderUpG.Count)
        {
            itemGood.SetMustGoodData(elderUpG[0]);

            UseUpGoodIndex = elderUpG[0].GoodIndex;

            ErrorType = !itemGood.isEnough ? 4 : ErrorType;

            labSuccessRatio.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501045), (int)((BaseUpRadio + elderUpG[0].UpaDDStuffRatio) / 100.0f));

            CurUpRatio = BaseUpRadio + elderUpG[0].UpaDDStuffRatio;
        }
        else
        {
            SetChooseUpGood(elderUpG);

            itemGood.SetUpGoodListData(elderUpG);


            for (int i = 0; i < elderUpG.Count; i++ )
            {
                if (reCommonStuff == elderUpG[i].GoodIndex)
                {
                    reCommonRatio = elderUpG[i].UpaDDStuffRatio;
                    reCommonCout = elderUpG[i].UpStuffCount;
                }
            }

            // Only a selection kept through NeedCZ false reaches here, because other paths reset
            // UseUpGoodIndex to 0 first.
            if (UseUpGoodIndex > 0)
            {
                for (int i = 0; i < elderUpG.Count; i++ )
                {
                    if (elderUpG[i].GoodIndex == UseUpGoodIndex)
                    {
                        uint cout = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(UseUpGoodIndex);

                        if (cout >= elderUpG[i].UpStuffCount)
                        {
                            itemGood.SetUpGoodInfo(UseUpGoodIndex);
                            labSuccessRatio.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501045), (int)((BaseUpRadio + elderUpG[i].UpaDDStuffRatio) / 100.0f));
                            CurUpRatio = BaseUpRadio + elderUpG[i].UpaDDStuffRatio;
                            return;
                        }

                        // The material is found but the player holds too few, so the loop stops
                        // and the selection is cleared below.
                        break;
                    }
                }

                UseUpGoodIndex = 0;
            }
        }

    }


    private int BaseUpRadio = 0;
    private int UseUpGoodIndex = 0;

    /// <summary>
    /// pos is one-based (1–5) into the chooser rows. The bonus ratio is read from itemGood after
    /// SetUpGoodInfo has loaded the chosen material.
    /// </summary>
    public void ClickCUG(int pos)
    {
        if (itemUB[pos - 1].isEnough)
        {
            UseUpGoodIndex = itemUB[pos - 1].curGoodIndex;
            
            itemGood.SetUpGoodInfo(UseUpGoodIndex);

            labSuccessRatio.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501045), (int)((BaseUpRadio + itemGood.upRadio) / 100.0f));

            CurUpRatio = BaseUpRadio + itemGood.upRadio;

            CloseChooseUpGoodUI();
        }
        else
        {
            UnitySingleton<UIManager>.Instance.ShowNoGoodTip(itemUB[pos - 1].curGoodIndex, 0);
        }


    }

    /// <summary>
    /// At most five materials fit in the chooser, and unused rows are hidden.
    /// </summary>
    private void SetChooseUpGood(List<ElderUpGood> eug)
    {
        for (int i = 0; i < 5; i++ )
        {
            if (i < eug.Count)
            {
                itemUB[i].SetData(eug[i]);
            }
            else
            {
                itemUB[i].Hide();
            }
        }
    }


    private GameObject objChooseUpG;
    private UIPanel uiSV;

    /// <summary>
    /// Returns the scroll panel to its start position and clip offset, then refreshes the held
    /// counts before the player picks.
    /// </summary>
    public void ShowChooseUpGoodUI()
    {
        uiSV.transform.localPosition = new Vector3(0,-20.0f,0);
        uiSV.clipOffset = Vector2.zero;

        objChooseUpG.SetActive(true);

        for (int i = 0; i < 5; i++)
        {
            itemUB[i].RefreshCount();
        }
    }

    public void CloseChooseUpGoodUI()
    {
        objChooseUpG.SetActive(false);
    }

    /// <summary>
    /// A ratio below 8000 with a recommended material asks for confirmation first. For example,
    /// ratio 6000 shows 60, alongside (BaseUpRadio + reCommonRatio) / 100 as the improved figure.
    /// </summary>
    public void UpSkill()
    {
        if (ErrorType > 0)
        {
            if (4 == ErrorType)
            {
                UnitySingleton<UIManager>.Instance.ShowNoGoodTip(UseUpGoodIndex, 0);
            }
            else if (5 == ErrorType)
            {
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(501051));
            }
            else
            {
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, strErrorTip);
            }

            return;
        }


        int ratio = CurUpRatio;
        if (ratio < 8000 && reCommonStuff > 0)
        {
            string GoodName = UnitySingleton<GoodsManager>.Instance.GetGoodsName((uint)reCommonStuff, true);

            int lupRatio = (int)((BaseUpRadio + reCommonRatio) / 100.0f);

            string strInfo = string.Format(UnitySingleton<DataManager>.Instance.GetString(500102), ratio / 100, GoodName, reCommonCout, lupRatio);
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, strInfo, MessageDisposType.NULL, OnMessageEvent);
        }
        else
        {
            _SendUpSkillMsg();
        }
    }

    /// <summary>
    /// Only the OK button sends the request, and cancelling does nothing.
    /// </summary>
    void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        if (Event == EBtnType.OK)
        {
            _SendUpSkillMsg();
        }
    }

    private void _SendUpSkillMsg()
    {
        MSGC2S_ELDER_POTENLEVELUP ret = new MSGC2S_ELDER_POTENLEVELUP();
        ret.nElderID = (int)ei.ElderID;
        ret.nPotenID = curShowEnchant;
        // 0 when no material is selected.
        ret.nStuffID = UseUpGoodIndex;

        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(ret));
    }

    /// <summary>
    /// After a successful level-up, the tab levels are refreshed and the info redrawn, keeping the
    /// material choice.
    /// </summary>
    public void FixedUpdate()
    {
        if (UpGoodState > 0)
        {
            if (1 == UpGoodState)
            {
                UseUpGoodIndex = 0;
                labSuccessRatio.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501045), (int)(BaseUpRadio / 100.0f));
                CurUpRatio = BaseUpRadio;
            }

            if (2 == UpGoodState)
            {
                ShowChooseUpGoodUI();
            }

            UpGoodState = 0;
        }

        if (upSkillResult > 0)
        {
            upSkillResult = 0;
            RefreshEnchantItem();
            ShowEnchantInfo(curShowEnchant, false);
        }
    }

    /// <summary>
    /// Button names map to tab positions 1–3, and other names are ignored.
    /// </summary>
    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            case "Item_Enchant1":
                SetCheck(1);
                break;

            case "Item_Enchant2":
                SetCheck(2);
                break;

            case "Item_Enchant3":
                SetCheck(3);
                break;
        }

    }

    public void Hide()
    {
        curCheckPos = 0;
        gameObject.SetActive(false);
    }

}
