/*
 * Drives the wing-making panel. A tree of recipe tags is built once from the wing config, and
 * clicking a first- or second-level tag parses a make ID from the button name. That recipe is then
 * loaded into three material slots, up to three result previews and five upgrade-good slots. Goods
 * placed in slots, by hand or by OneKeyPutIn, feed SetRatioSHow, which recomputes the success rate
 * on the label, and SendWingMake checks the safety flag, materials and rate before sending the
 * compose request. Static fields (wingMakeResult, bRefreshRatio, UpGoodList) are set from outside
 * and polled in FixedUpdate, which replays the result and reloads the recipe or rate.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIWingMake : MonoBehaviour
{
    private GameObject objWingMakeTip;

    private GameObject objFBtn;
    private GameObject objSBtn;

    private Transform tranTable;
    private Transform firstCheck;
    private Transform secondCheck;

    private bool bInit = false;

    /// <summary>
    /// Material slots: index 0 takes StuffID, index 1 the required wing, index 2 the optional
    /// second stuff; their isEnough flags gate both the displayed rate and sending.
    /// </summary>
    private Item_WingMake[] itemMake = new Item_WingMake[3];
    /// <summary>
    /// Result previews; how many are visible, and where slot 0 sits, depends on the recipe's
    /// ResultList count.
    /// </summary>
    private Item_Good[] itemResult = new Item_Good[3];

    private GameObject objMakeEffect;

    /// <summary>
    /// Lets SetMakeDetailinfo skip reloading the recipe already shown; Hide and FixedUpdate reset
    /// it to 0 so the next load always rebuilds the slots.
    /// </summary>
    private int curShowMakeID = 0; //当前显示的制作ID

    /// <summary>
    /// Upgrade-good slots; a slot counts toward the rate only when its quality or step level is
    /// above zero.
    /// </summary>
    private Item_WingMUp[] itemMakeUp = new Item_WingMUp[5];

    /// <summary>
    /// Set from outside; FixedUpdate acts on any positive value and then resets it to 0, so each
    /// result is handled once.
    /// </summary>
    public static int wingMakeResult = 0; //1 不穿翅膀会 2 成功 

    /// <summary>
    /// Last clicked make ID, parsed from the tag button's name.
    /// </summary>
    public static int makeid = 0;

    /// <summary>
    /// Raised by the static DelUpGood, which has no panel instance to call, so the next FixedUpdate
    /// recomputes the rate.
    /// </summary>
    public static bool bRefreshRatio = false;
    private UILabel labSuccessRatio;
	private WingMakeInfo curMakeInfo;
    /// <summary>
    /// Rate in the same unit as BaseProperty and MaxProperty; the label receives it divided by 100,
    /// so 4550 is passed as 45.5.
    /// </summary>
    private int CurMakeSuccssRate;
    /// <summary>
    /// IDs of goods in upgrade slots, sent as upGoods in the compose request; AddUpGood skips
    /// duplicates, and being static lets DelUpGood edit it.
    /// </summary>
    public static List<uint> UpGoodList = new List<uint>();
    /// <summary>
    /// Wing for the compose request, taken in SendWingMake from the material slots that report a
    /// wing ID above zero.
    /// </summary>
    private uint UseWingID;
    private int myWinghelpIndex;

    private GameObject btnHelp;

    /// <summary>
    /// Clones the template buttons Btn_O_ and Btn_T_ into the table: one first-level button per tag
    /// entry, stacked 80 units apart, each with its sub-tag buttons stacked 80 apart under its
    /// tween child. Names encode type and make ID as Btn_X_type_id, which ClickMakeO and ClickMakeT
    /// split back apart.
    /// </summary>
    private void SetMakeTag()
    {
        List<WingComTag> tagList = UnitySingleton<DataManager>.Instance.wingConfig.tagInfo;

        objFBtn = transform.FindChild("Btn_O_").gameObject;
        objSBtn = transform.FindChild("Btn_T_").gameObject;

        tranTable = transform.FindChild("Panel/Table").transform;

        for (int i = 0; i < tagList.Count; i++)
        {
            Transform tran = Instantiate(objFBtn).transform;
            tran.FindChild("LabTag").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(tagList[i].TagIndex);

            tran.parent = tranTable;
            tran.name = "Btn_O_" + tagList[i].Type + "_" + tagList[i].MakeID;

            Transform tranTween = tran.FindChild("tween");
            for (int j = 0; j < tagList[i].wts.Count; j++)
            {
                Transform tranS = Instantiate(objSBtn).transform;
                tranS.FindChild("LabTag").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(tagList[i].wts[j].TagIndex);
                tranS.name = "Btn_T_" + tagList[i].Type + "_" + tagList[i].wts[j].MakeID;
                tranS.parent = tranTween;
                tranS.localPosition = new Vector3(0, -80 * (j + 1), 0);
                tranS.localScale = Vector3.one;
                tranS.gameObject.SetActive(true);
            }
            tran.localScale = Vector3.one;
            tran.gameObject.SetActive(true);
            
            // A tag that has sub-tags is renamed with make ID 0, so clicking it loads make ID 0
            // instead of the tag's own MakeID.
            if (tagList[i].wts.Count > 0)
            {
                tran.name = "Btn_O_" + tagList[i].Type + "_0";
            }


            tran.localPosition = new Vector3(0, -80 * (i + 1), 0);
        }
    }

    public void ClickMakeO(GameObject obj)
    {
        // A name like Btn_O_2_15 becomes "2_15" and splits into type 2 and make ID 15; any other
        // number of parts is ignored, and a non-numeric ID makes int.Parse throw.
        string[] strLink = obj.name.Replace("Btn_O_", string.Empty).Split('_');
        if (strLink.Length != 2)
        {
            return;
        }
        makeid = int.Parse(strLink[1]);
        SetMakeDetailinfo(makeid);

        // The first-level check mark is reparented onto the clicked button so it moves with it in
        // the table; the second-level mark is hidden.
        firstCheck.parent = obj.transform;
        firstCheck.localPosition = Vector3.zero;
        firstCheck.gameObject.SetActive(true);
        secondCheck.gameObject.SetActive(false);
    }

    public void ClickMakeT(GameObject obj)
    {
        string[] strLink = obj.name.Replace("Btn_T_", string.Empty).Split('_');
        if (strLink.Length != 2)
        {
            return;
        }
        makeid = int.Parse(strLink[1]);
        SetMakeDetailinfo(makeid);

        secondCheck.parent = obj.transform;
        secondCheck.localPosition = Vector3.zero;
        secondCheck.gameObject.SetActive(true);
        secondCheck.localScale = Vector3.one;

        // A sub-button sits under tween, which sits under its first-level button, so the
        // grandparent is that button and both levels stay marked.
        firstCheck.parent = obj.transform.parent.parent;
        firstCheck.localPosition = Vector3.zero;
 
    }



	/// <summary>
	/// InitComponent does its work only on the first call; every Show still resets the panel to the
	/// empty state with no recipe selected.
	/// </summary>
	public void Show()
    {
        gameObject.SetActive(true);
        
        InitComponent();

        ShowEmptyUI();
    }

    /// <summary>
    /// Resetting curShowMakeID lets the same recipe load again after the panel reopens.
    /// </summary>
    public void Hide()
    {
        curShowMakeID = 0;
        UpGoodList.Clear();

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Finds the child widgets once, guarded by bInit, then builds the tag tree. Slots get a
    /// 1-based position through IntPos, matching the pos - 1 indexing in PutWingIn and PutEquipIn.
    /// </summary>
    private void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
		this.labSuccessRatio = this.transform.FindChild("LabSuccess").GetComponent<UILabel>();
        objMakeEffect = transform.FindChild("ef_wingmix").gameObject;

        firstCheck = transform.FindChild("TranCheckO");
        secondCheck = transform.FindChild("TranCheckT");

        btnHelp = transform.FindChild("Btn_WingHelp").gameObject;
        objWingMakeTip = transform.FindChild("ObjTip").gameObject;
        for (int i = 0; i < 3; i++)
        {
            itemMake[i] = transform.FindChild("MakeNeed/ItemN" + (i + 1)).GetComponent<Item_WingMake>();
            itemResult[i] = transform.FindChild("MakesResult/ItemN" + (i + 1)).GetComponent<Item_Good>();
            itemMake[i].IntPos(i+1);
        }

        for (int i = 0; i < 5; i++)
        {
            itemMakeUp[i] = transform.FindChild("UpG/ItemN" + (i+1)).GetComponent<Item_WingMUp>();
            itemMakeUp[i].IntPos(i + 1);
        }

        SetMakeTag();
    }

    /// <summary>
    /// Locks every slot, clears the chosen goods, wing and recipe, and shows a 0 rate; with
    /// curMakeInfo null, SetRatioSHow returns at once and OneKeyPutIn only shows a tip.
    /// </summary>
    private void ShowEmptyUI()
    {
        for (int i = 0; i < 3; i++)
        {
            itemMake[i].ShowLock();
            itemResult[i].ShowEmpty();
        }
        for (int i = 0; i < 5; i++)
        {
           itemMakeUp[i].ShowLock();
        }
        UpGoodList.Clear();
        curMakeInfo = null;
        objWingMakeTip.SetActive(false);
        UseWingID = 0;

        btnHelp.SetActive(false);

        CurMakeSuccssRate = 0;
		this.labSuccessRatio.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501701), 0);

        itemResult[2].gameObject.SetActive(false);
        itemResult[1].gameObject.SetActive(false);
        itemResult[0].transform.localPosition = new Vector3(0, -100, 0);
    }

    /// <summary>
    /// Loads the recipe for makeID and fills the slots; a call with the ID already shown returns at
    /// once. An unknown ID falls back to the empty panel but still records the ID. Upgrade slots
    /// and UpGoodList are cleared on every load, so goods chosen for a previous recipe never carry
    /// over.
    /// </summary>
    private void SetMakeDetailinfo(int makeID)
    {
        if (makeID == curShowMakeID)
            return;
        UIWingSystem.bHideMe = true;
        UseWingID = 0;
		this.curMakeInfo = UnitySingleton<DataManager>.Instance.GetWingMakeInfo(makeID);
        curShowMakeID = makeID;
        if (this.curMakeInfo == null)
        {
            ShowEmptyUI();
            return;
        }

        btnHelp.SetActive(true);
        myWinghelpIndex = curMakeInfo.HelpIndex;

        for (int i = 0; i < 3; i++)
        {
			if (i < this.curMakeInfo.ResultList.Count)
			{
                itemResult[i].gameObject.SetActive(true);
				itemResult[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(this.curMakeInfo.ResultList[i]));
			}
			else
			{
                itemResult[i].gameObject.SetActive(false);
			}
        }

        //合成ID列表 多个合成有可能
        objWingMakeTip.SetActive(curMakeInfo.ResultList.Count > 1);

        // A single result is centred at y = -100; with two or three, slot 0 moves to y = -18.
        // Slot 1 is shown with two or three results; slot 2 only with three.
        if (curMakeInfo.ResultList.Count == 1)
        {
            itemResult[2].gameObject.SetActive(false);
            itemResult[1].gameObject.SetActive(false);
            itemResult[0].transform.localPosition = new Vector3(0, -100, 0);
        }
        else
        {
            itemResult[2].gameObject.SetActive(curMakeInfo.ResultList.Count > 2);
            itemResult[1].gameObject.SetActive(true);
            itemResult[0].transform.localPosition = new Vector3(0, -18, 0);
        }

		// Slot 0 always shows the first stuff; slot 2 only when a second stuff count is set, and
		// slot 1 only when the recipe lists needed wings.
		this.itemMake[0].ShowGoodStuff(this.curMakeInfo.StuffID,this.curMakeInfo.StuffCount);
		if (this.curMakeInfo.StuffCount2 > 0)
		{
			this.itemMake[2].ShowGoodStuff(this.curMakeInfo.StuffID2,this.curMakeInfo.StuffCount2);
		}
		else
		{
			this.itemMake[2].ShowLock();
		}

		if (this.curMakeInfo.NeedWingList.Count > 0)
		{
			itemMake[1].ShowWingInfo(this.curMakeInfo.NeedWingGeneration,this.curMakeInfo.NeedWingList);
		}
		else
		{
			this.itemMake[1].ShowLock();
		}
      
        UpGoodList.Clear();
        for (int i = 0; i < 5; i++)
        {
            itemMakeUp[i].ShowEmpty();
        }

        // Runs last, after the material slots are filled, because the displayed rate depends on
        // their isEnough flags.
        SetRatioSHow();
    }

    /// <summary>
    /// pos is 1-based over the three material slots; pos 0 or above 3 falls outside the array.
    /// </summary>
    public void PutWingIn(Goods gs, int pos)
    {
        itemMake[pos-1].PutWingIn(gs);

        SetRatioSHow();
    }

    /// <summary>
    /// pos is 1-based over the five upgrade slots; the good's ID is recorded and the rate refreshed
    /// through AddUpGood.
    /// </summary>
    public void PutEquipIn(Goods gs, int pos)
    {
        itemMakeUp[pos - 1].SetGoods(gs);
        AddUpGood(gs.ID);
    }

    private void AddUpGood(uint goodID)
    {
        if (!UpGoodList.Contains(goodID))
        {
            UpGoodList.Add(goodID);
        }
        SetRatioSHow();
    }

    /// <summary>
    /// Rate is BaseProperty plus GetRatio for each filled upgrade slot, capped at MaxProperty.
    /// Example: base 3000 and two slots adding 1500 each give 6000, cut to 5000 if MaxProperty is
    /// 5000, and passed to the label as 50. If any material slot is short, the label shows 0 but
    /// CurMakeSuccssRate keeps the computed value.
    /// </summary>
    private void SetRatioSHow()
    {
        if (this.curMakeInfo == null)
        {
            return;
        }

        this.CurMakeSuccssRate = this.curMakeInfo.BaseProperty;
        for (int i = 0; i < 5; i++)
        {
            if (this.itemMakeUp[i].GoodQuality > 0 || this.itemMakeUp[i].GoodStepLv > 0)
            {
                this.CurMakeSuccssRate += this.curMakeInfo.GetRatio(this.itemMakeUp[i].GoodStepLv, this.itemMakeUp[i].GoodQuality);
            }
        }

        if (this.CurMakeSuccssRate >= this.curMakeInfo.MaxProperty)
        {
            this.CurMakeSuccssRate = this.curMakeInfo.MaxProperty;
        }

        bool bEnough = true;
        for (int i = 0; i < 3; i++)
        {
            if (!itemMake[i].isEnough)
                bEnough = false;
        }
        if (bEnough)
            this.labSuccessRatio.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501701), this.CurMakeSuccssRate / 100.0f);
        else
            this.labSuccessRatio.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501701), 0);
    }

	/// <summary>
	/// Auto-fills the three material slots, then fills empty upgrade slots from the player's goods
	/// until the candidates run out or the rate reaches MaxProperty.
	/// </summary>
	public void OneKeyPutIn()
	{
        if (this.curMakeInfo == null)
        {
            UIManager.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(501732));
            return;
        }
        bool bEnough = true;
        for (int i = 0; i < 3; i++)
        {
            itemMake[i].AutoPutIn();
            if (!itemMake[i].isEnough)
                bEnough = false;
        }

        // Returns before touching the label when UpGoodList already holds five IDs or the slots
        // already filled reach the cap.
        int needGoodNum = 5 - UpGoodList.Count;
        if (needGoodNum <= 0)
            return;
        this.CurMakeSuccssRate = this.curMakeInfo.BaseProperty;
        for (int i = 0; i < 5; i++)
        {
            if (this.itemMakeUp[i].GoodQuality > 0 || this.itemMakeUp[i].GoodStepLv > 0)
            {
                this.CurMakeSuccssRate += this.curMakeInfo.GetRatio(this.itemMakeUp[i].GoodStepLv, this.itemMakeUp[i].GoodQuality);
            }
        }

        if (this.CurMakeSuccssRate >= this.curMakeInfo.MaxProperty)
        {
            return;
        }

		List<Goods> upGoodList = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetWingUpEquipList(UpGoodList);

        int hasCount = 0;
        for (int i = 0; i < 5; i++)
        {
            if (upGoodList.Count <= hasCount)
                break;
            // Only slots with zero quality and step level count as empty; each fill adds its ratio
            // at once so the loop can stop on the cap, e.g. base 4000 plus 1200 against a cap of
            // 5000 stops after one good and stores 5000.
            if (itemMakeUp[i].GoodQuality == 0 && itemMakeUp[i].GoodStepLv == 0)
            {
                itemMakeUp[i].SetGoods(upGoodList[hasCount]);
                this.CurMakeSuccssRate += this.curMakeInfo.GetRatio(this.itemMakeUp[i].GoodStepLv, this.itemMakeUp[i].GoodQuality);
                UpGoodList.Add(upGoodList[hasCount].ID);

                if (this.CurMakeSuccssRate >= this.curMakeInfo.MaxProperty)
                {
                    this.CurMakeSuccssRate = this.curMakeInfo.MaxProperty;
                    break;
                }
                hasCount++;
            }
        }
        if (bEnough)
        this.labSuccessRatio.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501701), this.CurMakeSuccssRate / 100.0f);
        else
        this.labSuccessRatio.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501701), 0);
	}

    /// <summary>
    /// Only updates the static list; the rate is recomputed later by FixedUpdate through
    /// bRefreshRatio.
    /// </summary>
    public static void DelUpGood(uint goodID)
    {
        if (UpGoodList.Contains(goodID))
        {
            UpGoodList.Remove(goodID);
        }
        bRefreshRatio = true;
    }

    /// <summary>
    /// Checks run in order: SafeFlag 1 opens the unlock UI, no recipe shows a tip, and a short
    /// material slot shows its lack and stops. A rate at or below 3000 (passed to the label as 30)
    /// then asks for confirmation, whose OK reaches _SendMakeMsg through OnMessageEvent.
    /// </summary>
    public void SendWingMake()
    {
		if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("SafeFlag") == 1)
		{
			UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIUnLock);
			return;
		}

        if (this.curMakeInfo == null)
        {
            UIManager.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(501716));
            return;
        }
        UseWingID = 0;
        for (int i = 0; i < 3; i++)
        {
            if (!itemMake[i].isEnough)
            {
                itemMake[i].ShowNoGoods();
                return;
            }
            // If more than one slot reports a wing, the highest index wins.
            if (itemMake[i].GetWingID() > 0)
                UseWingID = itemMake[i].GetWingID();
        }
        // Uses the value last stored by SetRatioSHow or OneKeyPutIn, not a fresh computation.
        if (this.CurMakeSuccssRate <= 3000)
        {
            UIManager.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, 501730, MessageDisposType.WingMakeLowRatio, OnMessageEvent);
            return;
        }
	 
        _SendMakeMsg();
    }

    public void ShowWingHelp()
    {
        UIManager.Instance.ShowHelp(myWinghelpIndex,100242);
    }

    /// <summary>
    /// Only the OK button of the low-rate confirmation sends; other buttons or message types do
    /// nothing.
    /// </summary>
    void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        if (messageType == MessageDisposType.WingMakeLowRatio && Event == EBtnType.OK)
        {
            _SendMakeMsg();
        }
    }

    /// <summary>
    /// Builds the compose request from UpGoodList (num 0 and no upGoods array when empty), the
    /// recipe's ListID and the chosen wing, and sends it serialized over the game connection; it
    /// reads curMakeInfo, which both callers have checked.
    /// </summary>
    void _SendMakeMsg()
    {
        MSGC2S_WING_COMPOSE _msg = new MSGC2S_WING_COMPOSE();
        if (UpGoodList.Count > 0)
        {
            _msg.num = (uint)UpGoodList.Count;
            _msg.upGoods = new uint[_msg.num];
            for (int i = 0; i < UpGoodList.Count; i++)
            {
                _msg.upGoods[i] = UpGoodList[i];
            }
        }
        else
        {
            _msg.num = 0;
        }

        _msg.nListID = (uint)this.curMakeInfo.ListID;
        _msg.nWingID = UseWingID;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(_msg));
    }

    /// <summary>
    /// Polls the static flags once per physics step. Result 1 shows a tip, and 2 toggles the effect
    /// off and on so it plays again; both clear curShowMakeID so the reload below is not skipped.
    /// </summary>
    void FixedUpdate()
    {
        if (wingMakeResult > 0)
        {
            curShowMakeID = 0;
            if (wingMakeResult == 1)
            {
                UIManager.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(501706));
            }
            else if (wingMakeResult == 2)
            {
                objMakeEffect.SetActive(false);
                objMakeEffect.SetActive(true);
            }
            // Recipe is reloaded by ListID, assuming it matches the ID that was passed to
            // GetWingMakeInfo; with no recipe loaded nothing is reloaded.
            if (this.curMakeInfo != null)
                SetMakeDetailinfo(this.curMakeInfo.ListID);
            wingMakeResult = 0;
        }

        if (bRefreshRatio)
        {
            SetRatioSHow();
            bRefreshRatio = false;
        }
    }
}
