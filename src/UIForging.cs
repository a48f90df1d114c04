/*
 * Runs an equipment forging window. The player picks an equipment level bracket and a quality of 4
 * or 5, the grid lists the forgeable items that config gives for the player's occupation, and
 * picking one previews it along with its stone, material and gold costs. Show sets the defaults
 * and calls ShowInit, which rebuilds the list and previews the first slot. Preview stores the
 * item's slot in checkPos, and PutStuff, SetGold and the help panel use it to scale costs and
 * stats. Forging sends a manufacture request. ForgingResult then plays a waiting animation, and
 * the ShowResult coroutine fills the result panel and clears waitForging, which blocks repeat
 * clicks until then.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIForging : MonoBehaviour
{
    /// <summary>
    /// Makes Init run only once, so child lookups happen and level buttons are cloned a single
    /// time; both Show and ForgingResult call Init.
    /// </summary>
    private bool bInit;

    private UILabel labName1;
    private UILabel labName2;
    private UILabel labName3;
    private UILabel labEquipName;
    private UILabel labEquipLv;
    private UILabel labEquipType;
    private UILabel labAddBase;
    private UILabel labAddBase_;
    private UILabel labAddRefine;
    private UILabel labAddForging;
    private UILabel labGold;
    private UILabel labNum1;
    private UILabel labNum2;
    private UILabel labNum3;

    private UILabel labRName;
    private UILabel labRLv;
    private UILabel labRType;
    private UILabel labRAdd;
    private GameObject objBetter;
    private UILabel labAdd1;
    private UILabel labAdd2;

    private UIButtonRotation btnRot;
    private UIGrid grid;
    private UIPanel panel;

    private GameObject effect1;
    private GameObject effect2;
    private GameObject effect3;
    private GameObject effect4;
    private GameObject uiResult;
    private Item_Good goods1;
    private Item_Good goods2;
    private Item_Good goods3;
    private Item_Good equip1;
    private Item_Good resultGoods;

    private GameObject uiWait;
    private GameObject tiejiang;
    private GameObject juexing;
    private Item_Good waitGoods;
    private TweenAmount waitTA;
    private UILabel waitTip;

    /// <summary>
    /// Ten fixed slots from the prefab grid. SetGoodsList fills the first infos.Count slots and
    /// hides the rest, so config entries past the tenth are never shown.
    /// </summary>
    private Item_ForgingGoods[] forgingGoods = new Item_ForgingGoods[10];
    private List<int> indexList = new List<int>();
    private List<Goods> showGoods = new List<Goods>();
    private List<GameObject> showList = new List<GameObject>();
    private Dictionary<string, GameObject> checkedGoods = new Dictionary<string, GameObject>();
    private ForgingInfo forgingInfo;
    private ForgingStuff stuffInfo;

    /// <summary>
    /// Level bracket used as the key into forging config; Show rounds the player level down to a
    /// multiple of ten, and level buttons set it to a configured EquipLevel.
    /// </summary>
    private int curLv;
    /// <summary>
    /// Only 4 or 5 is ever assigned, by Show and the Btn_Q4/Btn_Q5 clicks.
    /// </summary>
    private int curQuality;
    private UILabel labCurLv;
    private GameObject uiLv;
    private GameObject objLv;
    private UIGrid grid_BtnLv;
    private UISprite sprBg;

    private void Init()
    {
        if (bInit)
        {
            return;
        }

        bInit = true;

        // These paths must match the prefab hierarchy; if FindChild finds nothing, GetComponent on
        // the null result throws and Init stops partway with bInit already true.
        labName1 = transform.FindChild("Function/Lab_GoodsName1").GetComponent<UILabel>();
        labName2 = transform.FindChild("Function/Lab_GoodsName2").GetComponent<UILabel>();
        labName3 = transform.FindChild("Function/Lab_GoodsName3").GetComponent<UILabel>();
        labEquipName = transform.FindChild("Function/Lab_EquipName").GetComponent<UILabel>();
        labEquipLv = transform.FindChild("Function/Lab_EquipLv").GetComponent<UILabel>();
        labEquipType = transform.FindChild("Function/Lab_EquipType").GetComponent<UILabel>();
        labAddBase = transform.FindChild("Function/Lab_AddBase").GetComponent<UILabel>();
        labAddBase_ = transform.FindChild("Function/Lab_AddBase_").GetComponent<UILabel>();
        labAddRefine = transform.FindChild("Function/Lab_AddRefine").GetComponent<UILabel>();
        labAddForging = transform.FindChild("Function/Lab_AddForging").GetComponent<UILabel>();
        labGold = transform.FindChild("Function/Lab_Gold").GetComponent<UILabel>();
        labNum1 = transform.FindChild("Function/Lab_GoodsNum1").GetComponent<UILabel>();
        labNum2 = transform.FindChild("Function/Lab_GoodsNum2").GetComponent<UILabel>();
        labNum3 = transform.FindChild("Function/Lab_GoodsNum3").GetComponent<UILabel>();

        labRName = transform.FindChild("UIResult/Lab_EquipName").GetComponent<UILabel>();
        labRLv = transform.FindChild("UIResult/Lab_EquipLv").GetComponent<UILabel>();
        labRType = transform.FindChild("UIResult/Lab_EquipType").GetComponent<UILabel>();
        labRAdd = transform.FindChild("UIResult/Lab_Add").GetComponent<UILabel>();
        objBetter = transform.FindChild("UIResult/ObjBetter").gameObject;
        labAdd1 = transform.FindChild("UIResult/ObjBetter/Lab_Add1").GetComponent<UILabel>();
        labAdd2 = transform.FindChild("UIResult/ObjBetter/Lab_Add2").GetComponent<UILabel>();

        goods1 = transform.FindChild("Item_Goods1").GetComponent<Item_Good>();
        goods2 = transform.FindChild("Item_Goods2").GetComponent<Item_Good>();
        goods3 = transform.FindChild("Item_Goods3").GetComponent<Item_Good>();
        equip1 = transform.FindChild("Item_Equip1").GetComponent<Item_Good>();
        equip1.Init(GoodsPosType.Forging, true);
        resultGoods = transform.FindChild("UIResult/Item_Goods").GetComponent<Item_Good>();

        btnRot = transform.FindChild("Btn_Forging").GetComponent<UIButtonRotation>();

        effect1 = transform.FindChild("chuxian_effect").gameObject;
        effect2 = transform.FindChild("Forging_effect").gameObject;
        effect3 = transform.FindChild("huohua_effect").gameObject;
        effect4 = transform.FindChild("juexing_effect").gameObject;
        uiResult = transform.FindChild("UIResult").gameObject;

        panel = transform.FindChild("GoodsList/Panel").GetComponent<UIPanel>();
        grid = transform.FindChild("GoodsList/Panel/Grid").GetComponent<UIGrid>();

        labCurLv = transform.FindChild("Function/Label_Lv").GetComponent<UILabel>();
        uiLv = transform.FindChild("UICheckLv").gameObject;
        objLv = transform.FindChild("UICheckLv/Btn_Lv").gameObject;
        grid_BtnLv = transform.FindChild("UICheckLv/Grid").GetComponent<UIGrid>();
        sprBg = transform.FindChild("UICheckLv/bg").GetComponent<UISprite>();

        uiWait = transform.FindChild("UIWaiting").gameObject;
        tiejiang = uiWait.transform.FindChild("tiejiang").gameObject;
        juexing = uiWait.transform.FindChild("juexing").gameObject;
        waitGoods = uiWait.transform.FindChild("Item_Goods").GetComponent<Item_Good>();
        waitTA = uiWait.transform.FindChild("power1").GetComponent<TweenAmount>();
        waitTip = uiWait.transform.FindChild("Lab_Tip").GetComponent<UILabel>();

        check4 = transform.FindChild("Btn_Q4/check").gameObject;
        check5 = transform.FindChild("Btn_Q5/check").gameObject;

        objUp = transform.FindChild("Up").gameObject;
        objDown = transform.FindChild("Down").gameObject;

        // These are prefab child names; Preview and _OnClick instead identify slots by names of
        // the form ItemGoods_<index>.
        for (int i = 0; i < 10; i++)
        {
            forgingGoods[i] = transform.FindChild("GoodsList/Panel/Grid/Item_Goods" + i).GetComponent<Item_ForgingGoods>();
        }
        // Clones the hidden template button once per config entry and names it Btn_Lv<EquipLevel>,
        // so _OnClick can parse the level back out of the clicked name.
        for (int i = 0; i < DataManager.Instance.forgingConfig.infoList.Count; i++)
        {
            GameObject newLv = Instantiate<GameObject>(objLv);
            newLv.name = "Btn_Lv" + DataManager.Instance.forgingConfig.infoList[i].EquipLevel;
            newLv.transform.parent = grid_BtnLv.transform;
            newLv.transform.localScale = Vector3.one;
            newLv.transform.FindChild("Label").GetComponent<UILabel>().text = string.Format(DataManager.Instance.GetString(150811), DataManager.Instance.forgingConfig.infoList[i].EquipLevel);
            newLv.SetActive(true);
        }

        // The picker background grows by 60 per level entry, e.g. 5 configured levels give a
        // height of 300.
        sprBg.height = DataManager.Instance.forgingConfig.infoList.Count * 60;
        // Asks the NGUI grid to lay out the new buttons on its next update.
        grid_BtnLv.repositionNow = true;


        #region //帮助界面

        objProHelp = transform.FindChild("ForginHelp").gameObject;
        objJp = objProHelp.transform.FindChild("objJp").gameObject;
        labPHelp = objProHelp.transform.FindChild("Lab_Tip").GetComponent<UILabel>();
        labHPro = objProHelp.transform.FindChild("LabHPro1").GetComponent<UILabel>();
        labHPro2 = objProHelp.transform.FindChild("LabHPro2").GetComponent<UILabel>();

        #endregion

    }
    /// <summary>
    /// Order matters: Init fills every field, SetLv loads forgingInfo for curLv, and only then can
    /// ShowInit and PutStone use that config.
    /// </summary>
    public void Show()
    {
        gameObject.SetActive(true);
        Init();
        // The coroutine runs on App rather than on this component, so it is not stopped when this
        // window is deactivated; InitEffect checks for destruction itself.
        App.Instance.StartCoroutine(InitEffect());
        canForging = true;
        // Scrolls the goods list back to its starting position before the arrows are evaluated.
        panel.clipOffset = Vector2.zero;
        panel.transform.localPosition = new Vector3(490, 0, 0);
        // Integer division rounds the level down to its bracket, e.g. level 37 gives 37 / 10 * 10
        // = 30.
        SetLv(PlayerManager.Instance.MainPlayer.byLevel / 10 * 10);
        curQuality = 4;
        ShowInit();
        ShowQuestArrow();
        if (UIManager.Instance.GetUIByID(UI_ID_NAME.UIEquipment) != null)
        {
            UIManager.Instance.GetUIByID(UI_ID_NAME.UIEquipment).GetComponent<UIEquipment>().ShowEquip(false);
        }
    }

    /// <summary>
    /// Syncs the quality check marks, refills the grid for curLv and curQuality, and previews the
    /// first slot.
    /// </summary>
    private void ShowInit()
    {
        check4.SetActive(curQuality == 4);
        check5.SetActive(curQuality == 5);
        SetGoodsList();
        int reindex = 0;
        // Recovers the item index from the first slot's name; if the suffix does not parse,
        // reindex stays 0 and Preview returns early when no goods data exists for that index.
        int.TryParse(forgingGoods[0].name.Replace("ItemGoods_", string.Empty), out reindex);

        Preview(reindex);
    }

    /// <summary>
    /// The level and its label are updated before the config lookup, so they change even when the
    /// lookup fails.
    /// </summary>
    private void SetLv(int lv)
    {
        curLv = lv;
        labCurLv.text = string.Format(DataManager.Instance.GetString(150811), lv);
        forgingInfo = DataManager.Instance.GetForgingInfo(lv);
        // With no forging config for this level, a message is shown and the whole window closes.
        if (forgingInfo == null)
        {
            UIManager.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 150812, MessageDisposType.NULL, null, null);

            gameObject.SetActive(false);
            return;
        }

    }


    private void SetGoodsList()
    {
        // The list depends on occupation, level bracket and quality; a null result returns early
        // and leaves the slots as they were.
        List<ForgingOut_Goods> infos = DataManager.Instance.GetForgingOut(PlayerManager.Instance.MainPlayer.byOccupation, curLv, curQuality);
        if (infos == null) return;
        for (int i = 0; i < 10; i++)
        {
            if (i < infos.Count)
            {
                forgingGoods[i].SetData(infos[i].dstindex);

            }
            else
            {
                forgingGoods[i].Hide();
            }
        }
        infos = null;
    }

    private IEnumerator InitEffect()
    {
        // Unity's overloaded equality reports a destroyed component as null, and the check runs
        // before and after the wait because the coroutine is not owned by this object.
        if (this == null) { yield break; }
        yield return new WaitForSeconds(0.01f);
        if (this == null) { yield break; }
        effect1.SetActive(false);
        effect2.SetActive(false);
        effect3.SetActive(false);
        effect4.SetActive(false);

        // Reparenting ties the effects to their panels, so they appear and disappear with the
        // result and waiting views.
        effect2.transform.parent = uiResult.transform;
        effect3.transform.parent = uiWait.transform;
        effect4.transform.parent = uiWait.transform;
    }

    /// <summary>
    /// One stone is always required, so the count reads owned/1.
    /// </summary>
    private void PutStone()
    {
        if (forgingInfo == null) return;
        GoodsData gd = GoodsManager.Instance.GetGoods(forgingInfo.SrcName);
        uint stoneCount = PlayerManager.Instance.MainPlayer.GetSameGoodsNum(forgingInfo.SrcName);
        goods1.SetData(gd, 0L, false);
        labName1.text = gd.GetName(true);
        labNum1.text = stoneCount + "/1";
        // Sets canForging from whether any stone is owned. PutStuff can only clear that flag,
        // never set it, so PutStone must run before PutStuff.
        labNum1.color = (canForging = stoneCount != 0) ? Color.green : Color.red;
        curStoneIndex = gd.GoodIndex;
    }

    /// <summary>
    /// Index of the last previewed item; ShowUIWait and ShowResult read it.
    /// </summary>
    private int curGoodsIndex;
    /// <summary>
    /// Goods indices of the current stone and the two materials; Forging and the cost tip in
    /// _OnClick send them on.
    /// </summary>
    private int curStoneIndex, curStuffIndex, curStuffIndex1;
    /// <summary>
    /// Required material counts last computed by PutStuff; _OnClick passes them to the cost tip.
    /// </summary>
    private int stuffNum, stuffNum1;

    int gold;
    private bool canForging;

    /// <summary>
    /// Material config depends on level and quality. Each of the two slots is optional: an index of
    /// 0 leaves the slot empty with blank labels.
    /// </summary>
    private void PutStuff()
    {
        if (forgingInfo == null) return;
        stuffInfo = DataManager.Instance.GetForgingStuff(curLv, curQuality);
        if (stuffInfo == null) return;
        GoodsData gd = null;
        GoodsData gd1 = null;
        if (stuffInfo.index != 0) gd = GoodsManager.Instance.GetGoods(stuffInfo.index);
        if (stuffInfo.index1 != 0) gd1 = GoodsManager.Instance.GetGoods(stuffInfo.index1);
        if (gd == null)
        {
            goods2.ShowEmpty(null);
            labName2.text = string.Empty;
            labNum2.text = string.Empty;
        }
        else
        {
            goods2.SetData(gd, 0L, false);
            // The owned count is looked up by the config name, while the icon comes from the
            // config index.
            uint ownedCount = PlayerManager.Instance.MainPlayer.GetSameGoodsNum(stuffInfo.name);
            // Need = basecount times the ratio for the current slot, truncated by the cast, e.g.
            // 10 × 1.25 = 12.5 gives 12.
            int needNum = stuffNum = (int)(stuffInfo.basecount * DataManager.Instance.GetFrogingRatio(checkPos, 2));
            labName2.text = gd.GetName(true);
            labNum2.text = ownedCount + "/" + needNum;
            labNum2.color = ownedCount >= needNum ? Color.green : Color.red;
            canForging = (ownedCount < needNum ? false : canForging);
        }
        if (gd1 == null)
        {
            goods3.ShowEmpty(null);
            labName3.text = string.Empty;
            labNum3.text = string.Empty;
        }
        else
        {
            goods3.SetData(gd1, 0L, false);
            uint ownedCount = PlayerManager.Instance.MainPlayer.GetSameGoodsNum(stuffInfo.name1);
            int needNum = stuffNum1 = (int)(stuffInfo.basecount1 * DataManager.Instance.GetFrogingRatio(checkPos, 2));
            labName3.text = gd1.GetName(true);
            labNum3.text = ownedCount + "/" + needNum;
            labNum3.color = ownedCount >= needNum ? Color.green : Color.red;
            canForging = (ownedCount < needNum ? false : canForging);
        }
        // Both indices are stored even when 0, so an absent material reaches the cost tip as index
        // 0.
        curStuffIndex = stuffInfo.index;
        curStuffIndex1 = stuffInfo.index1;
        // Gold is recomputed here so the price follows the slot chosen by the latest Preview.
        SetGold();
    }

    private void SetGold()
    {
        if (stuffInfo != null)
        {
            // Cost = basegold times the ratio for the slot, truncated, e.g. 1000 × 1.5 = 1500; the
            // label turns red only when the cost is more than the player's gold, not when it is
            // equal.
            gold = (int)(stuffInfo.basegold * DataManager.Instance.GetFrogingRatio(checkPos, 1));

            labGold.text = gold.ToString();
            labGold.color = (gold > GameCurrency.Gold ? Color.red : Color.white);
        }
    }
    #region 帮助界面

    private GameObject objProHelp;
    private GameObject objJp;
    private UILabel labPHelp;
    private UILabel labHPro;
    private UILabel labHPro2;

    public void CloseHelpPro()
    {
        // Clearing the flag stops Preview from refreshing the help panel on later selections.
        NowIsShowHelp = false;
        objProHelp.SetActive(false);

    }

    private bool NowIsShowHelp;

    /// <summary>
    /// Builds two stat lists for the current quality and slot, each scaled by a per-level rate, and
    /// opens the help panel.
    /// </summary>
    public void ShowMakeHelp()
    {
        NowIsShowHelp = true;
        float LvRate = DataManager.Instance.forgingConfig.GetForgingLvRate(curLv);
        ForgingManuPosInfo info = DataManager.Instance.forgingConfig.GetForgingMakeProInfo(curQuality, checkPos);
        string strPro = string.Empty;
        string strPro2 = string.Empty;
        // With no info or a non-positive rate, nothing is shown, yet NowIsShowHelp stays true, so
        // the next Preview tries again.
        if (info != null && LvRate > 0)
        {
            //通用属性
            for (int i = 0; i < info.commonPro.Count; i++)
            {
                if (!string.IsNullOrEmpty(strPro)) strPro += "\n";
                // Values are rounded up after scaling, e.g. 12 × 1.3 = 15.6 gives 16; types 761
                // through 764 get a percent sign.
                string valueString = Mathf.CeilToInt(info.commonPro[i].Value * LvRate).ToString();
                if (info.commonPro[i].Type >= 761 && info.commonPro[i].Type <= 764)
                    valueString += "%";
                strPro += string.Format(DataManager.Instance.GetString(100606), DataManager.Instance.GetAddtionProName(info.commonPro[i].Type), valueString);
            }
            for (int i = 0; i < info.otherPro.Count; i++)
            {
                if (!string.IsNullOrEmpty(strPro2)) strPro2 += "\n";
                string valueString = Mathf.CeilToInt(info.otherPro[i].Value * LvRate).ToString();
                if (info.otherPro[i].Type >= 761 && info.otherPro[i].Type <= 764)
                    valueString += "%";
                strPro2 += string.Format(DataManager.Instance.GetString(100606), DataManager.Instance.GetAddtionProName(info.otherPro[i].Type), valueString);

            }
            labHPro.text = strPro;
            // The header for the second list is shown only when that list has entries.
            objJp.SetActive(info.otherPro.Count > 0);
            labHPro2.text = strPro2;
            labPHelp.text = string.Format(DataManager.Instance.GetString(101110), DataManager.Instance.GetEquipPosStringID(checkPos));
            objProHelp.SetActive(true);
        }

    }

    #endregion


    /// <summary>
    /// Stores the index first, so curGoodsIndex changes even when no goods data exists and the
    /// method returns early.
    /// </summary>
    public void Preview(int index)
    {
        curGoodsIndex = index;
        GoodsData gd = GoodsManager.Instance.GetGoods(index);
        if (gd == null) return;
        for (int i = 0; i < 10; i++)
        {
            // Checks the slot whose name matches this index; if none matches, no toggle changes.
            if (forgingGoods[i].name.Equals("ItemGoods_" + index))
            {
                forgingGoods[i].GetComponent<UIToggle>().Set(true);

                break;
            }
        }
        equip1.SetData(gd, 0L, false);
        labEquipName.text = gd.GetName(true);
        labEquipLv.text = gd.LevelLimit.ToString();
        labEquipType.text = gd.Type != GOODS_TYPE.GT_ORNAMENT ? gd.GetGoodsPosName() : gd.GetGoodsPeiShiPosName();
        for (int i = 0; i < gd.addInfo.Count; i++)
        {
            // Uses the first stat with a type strictly between 2000 and 2020; if none exists, the
            // base labels keep the previous item's text.
            if (gd.addInfo[i].Type < 2020 && gd.addInfo[i].Type > 2000)
            {
                labAddBase.text = gd.addInfo[i].Value.ToString();
                labAddBase_.text = DataManager.Instance.GetAddtionProName(gd.addInfo[i].Type) + ":";
                break;
            }
        }
        labAddRefine.text = string.Format(DataManager.Instance.GetString(150734), gd.Quality);
      labAddForging.text = string.Format(DataManager.Instance.GetString(150734), 1);
        // checkPos must be set before the help refresh, PutStone and PutStuff, because material
        // counts, gold and help stats all scale by slot.
        checkPos = gd.EquipType;
        if (NowIsShowHelp)
            ShowMakeHelp();
        PutStone();
        PutStuff();
    }


    /// <summary>
    /// Passed to TryGoodsTip_Gold in _OnClick. It sends the stone index, the first material index
    /// and the slot, then sets waitForging so Btn_Forging ignores clicks until ShowResult or the
    /// FixedUpdate countdown clears it.
    /// </summary>
    public void Forging()
    {
        MSGC2S_MANUFACTUREGOODS msg = new MSGC2S_MANUFACTUREGOODS();
        msg.stoneid = curStoneIndex;
        msg.stuffid = curStuffIndex;
        msg.pos = checkPos;
        NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
        waitForging = true;
    }

    private bool waitForging;
    /// <summary>
    /// Init runs first in case a result arrives before Show ever did. Stone and material counts are
    /// refreshed right away, while the result panel appears only after the ShowResult delays.
    /// </summary>
    public void ForgingResult(int result, uint id)
    {
        Init();
        ShowUIWait(result);
        App.Instance.StartCoroutine(ShowResult(result, id));
        PutStone();
        PutStuff();
    }

    private void ShowUIWait(int result)
    {
        uiWait.SetActive(true);
        juexing.SetActive(false);
        tiejiang.SetActive(true);
        // Switching effect3 off and then on restarts its playback; effect4 is hidden until
        // ShowResult plays it.
        effect3.SetActive(false);
        effect4.SetActive(false);
        effect3.SetActive(true);
        waitGoods.SetData(GoodsManager.Instance.GetGoods(curGoodsIndex), 0L, false);
        waitTip.text = DataManager.Instance.GetString(150847);
        // For result 1, a key at time 0.95 with value 1 is added when the curve's last value is
        // below 0.95, and tangents are smoothed at index length - 2. Other results remove the last
        // key only if its value is exactly 0.95.
        if (result == 1)
        {
            Keyframe kfLast = waitTA.animationCurve[waitTA.animationCurve.length - 1];
            if (kfLast.value < 0.95f)
            {
                waitTA.animationCurve.AddKey(0.95f, 1);
                waitTA.animationCurve.SmoothTangents(waitTA.animationCurve.length - 2, 1);
            }
        }
        else
        {
            if (waitTA.animationCurve[waitTA.animationCurve.length - 1].value == 0.95f)
                waitTA.animationCurve.RemoveKey(waitTA.animationCurve.length - 1);
        }
        waitTA.ResetToBeginning();
        waitTA.enabled = true;
    }

    /// <summary>
    /// Seconds before waitForging is released without a result. _OnClick resets it to 2 on each
    /// forge click, and FixedUpdate counts it down.
    /// </summary>
    private float waittime = 2;

    private IEnumerator ShowResult(int result, uint id)
    {
        // The waiting view stays up for 3 seconds. Result 1 then plays the awakening effect for
        // 1.85 seconds more before the result panel opens.
        yield return new WaitForSeconds(3);
        if (result == 1)
        {
            effect3.SetActive(false);
            effect4.SetActive(false);
            effect4.SetActive(true);
            juexing.SetActive(true);
            yield return new WaitForSeconds(1.85f);
        }
        uiWait.SetActive(false);
        uiResult.SetActive(true);
        effect2.SetActive(false);
        effect2.SetActive(true);
        // Clears the click block before any early exit, so a missing goods entry below still
        // re-enables forging.
        waitForging = false;
        Goods gds = PlayerManager.Instance.MainPlayer.GetGoods(id);
        if (gds == null) yield break;
        resultGoods.SetData(gds, 0L, false);
        GoodsData gd = GoodsManager.Instance.GetGoods(PlayerManager.Instance.MainPlayer.GetGoods(id).OrgName);
        if (gd == null) yield break;
        labRName.text = gd.GetName(true);
        labRLv.text = gd.LevelLimit.ToString();
        labRType.text = gd.Type != GOODS_TYPE.GT_ORNAMENT ? gd.GetGoodsPosName() : gd.GetGoodsPeiShiPosName();
        string addstr = string.Empty;
        List<PropertyBase> addInfo = new List<PropertyBase>();
        // Collects every add-on the forged goods has with a type from 750 to 769 (END is
        // exclusive) and joins their formatted strings into one label.
        int START = 750;
        int END = 770;
        for (int i = START; i < END; i++)
        {
            PropertyBase pi = gds.GetAddon((EGOODS_ADDON_PRO)i);
            if (pi != null)
            {
                addInfo.Add(pi);
            }
        }
        for (int i = 0; i < addInfo.Count; i++)
        {
            addstr += DataManager.Instance.GetAddtionProFomatString(addInfo[i].Type, addInfo[i].Value);
        }

        labRAdd.text = addstr;

        if (result == 1)
        {
            objBetter.SetActive(true);

            GoodsData goods = GoodsManager.Instance.GetGoods(curGoodsIndex);
            // Compares the previewed item's stat with the result's. Types 2000 through 2020
            // inclusive are accepted, and since the loops do not break, the last matching entry
            // sets each label.
            for (int i = 0; i < goods.addInfo.Count; i++)
            {
                if (goods.addInfo[i].Type > 2020 || goods.addInfo[i].Type < 2000) continue;
                labAdd1.text = DataManager.Instance.GetAddtionProFomatString(goods.addInfo[i].Type, goods.addInfo[i].Value);
            }
            for (int i = 0; i < gd.addInfo.Count; i++)
            {
                if (gd.addInfo[i].Type > 2020 || gd.addInfo[i].Type < 2000) continue;
                labAdd2.text = DataManager.Instance.GetAddtionProFomatString(gd.addInfo[i].Type, gd.addInfo[i].Value);
            }
        }
        else
        {
            objBetter.SetActive(false);
        }
       

    }

    /// <summary>
    /// The up arrow shows when the panel's y is above 2 and the down arrow when it is below 715; at
    /// y = 300 both show.
    /// </summary>
    public void ShowQuestArrow()
    {
        objUp.SetActive(panel.transform.localPosition.y > 2f);
        objDown.SetActive(panel.transform.localPosition.y < 715f);
    }

    void FixedUpdate()
    {
        // RefreshArrow is static and public, so it can be set from outside; it is handled here at
        // most once per physics step and then reset.
        if (RefreshArrow)
        {
            ShowQuestArrow();
            RefreshArrow = false;
        }
        if (waitForging)
        {
            // Inside FixedUpdate, Unity's Time.deltaTime gives the fixed step, so the 2 second
            // countdown follows physics time.
            waittime -= Time.deltaTime;
            if (waittime < 0)
            {
                waitForging = false;
            }
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
    private GameObject check4, check5;
    private GameObject objUp, objDown;
    private int checkPos = 0;
    /// <summary>
    /// Dispatches clicks by object name: prefixed names carry a goods index or a level, and the
    /// remaining names are matched exactly.
    /// </summary>
    public void _OnClick(string name)
    {
        if (name.StartsWith("ItemGoods_"))
        {
            // int.Parse throws if the suffix after ItemGoods_ is not a number.
            int index = int.Parse(name.Replace("ItemGoods_", string.Empty));
            Preview(index);
        }
        else if (name.StartsWith("Btn_Lv"))
        {
            int lv = int.Parse(name.Replace("Btn_Lv", string.Empty));
            // Changing level rebuilds the list and preview, then closes the level picker.
            SetLv(lv);
            ShowInit();
            uiLv.SetActive(false);
        }
        else
        {
            switch (name)
            {
                case "Btn_Forging":
                    {
                        // A full normal bag blocks forging with a tip. An outstanding request
                        // blocks it silently.
                        if (PlayerManager.Instance.MainPlayer.PackegIsFull(PackageTYPE.P_Normal))
                        {
                            UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(150561));
                            return;
                        }

                        if (waitForging == true)
                        {
                            return;
                        }
                        else
                        {

                            // The cost tip lists one stone and the two materials with their scaled
                            // counts. The gold check receives Forging as its callback.
                            UIManager.Instance.SetTipGoodsList(curStoneIndex, 1, curStuffIndex, stuffNum, curStuffIndex1, stuffNum1);
                            UIManager.Instance.TryGoodsTip_Gold(gold, 160101, KeyType.Forging, Forging);
                            // Restarts the 2 second countdown that FixedUpdate uses to release
                            // waitForging.
                            waittime = 2;
                        }
                    }
                    break;
                case "Btn_Q4":
                    {
                        curQuality = 4;
                        ShowInit();
                    }
                    break;
                case "Btn_Q5":
                    {
                        curQuality = 5;
                        ShowInit();
                    }
                    break;
                case "Btn_CheckLv":
                    {
                        uiLv.SetActive(true);
                    }
                    break;
                case "Hide_Class":
                    {
                        uiLv.SetActive(false);
                    }
                    break;
                case "Collider2":
                    {
                        uiResult.SetActive(false);
                    }
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Static, so it is shared by every instance; FixedUpdate handles it and clears it.
    /// </summary>
    public static bool RefreshArrow = false;
}
