/*
 * Drives a detail panel for one configured entry and a scrolling list of all entries sorted by id.
 * The detail shows base stats plus green equipment bonuses, five equipment slots, up to four skill
 * buttons, assign and recall buttons, and an icon texture that loads asynchronously. ShowUI runs
 * Init, sorts the list, refreshes the counter, picks which id to show, then fills the list rows.
 * Other code requests changes by setting the static fields wantShowSSID, showZZEffectID,
 * IsRefreshUI and IsRefreshRed; FixedUpdate polls these on each physics step and clears each one
 * after acting on it. Button clicks send MSGC2S_MA_USE or MSGC2S_MA_EQUIP_DOWN_ALL to the server
 * for CurSSid.
 */
using System.Collections.Generic;
using UnityEngine;

public class UISSInfo : MonoBehaviour
{
    private bool bInit;

    /// <summary>
    /// Any value above 0 makes the next FixedUpdate switch the detail to that id; the field is then
    /// reset to 0.
    /// </summary>
    public static int wantShowSSID = 0;
    /// <summary>
    /// The id whose detail is shown. Because it is static, the selection outlives this instance,
    /// ShowUI reopens it when forUIshenshou is true, and the button handlers read it when they
    /// build messages.
    /// </summary>
    public static int CurSSid = 1;

    /// <summary>
    /// The five slots map to equipment positions 1 to 5, as read through GetEquipByPos(i + 1).
    /// </summary>
    private Item_SSGoods[] mySSEqs = new Item_SSGoods[5];
    /// <summary>
    /// SetSSDetail fills these four buttons by skill index, so it assumes each id has at most four
    /// skill entries.
    /// </summary>
    private GameObject[] skillBtns = new GameObject[4];

    private ParticleSystem parZHEffect;

    /// <summary>
    /// Set elsewhere to an id. FixedUpdate plays the particle effect only when this matches
    /// CurSSid, and clears the field in both cases.
    /// </summary>
    public static int showZZEffectID = 0;

    private UISSEquipBag mySSBag;

    private int num;
    /// <summary>
    /// The list reuses six rows through the wrap content; when there are more entries than this,
    /// the list scrolls.
    /// </summary>
    private const int maxItemNum = 6;
    private UILabel uiAtk;
    private UILabel uiDef;
    private UILabel uiHp;
    private UILabel uiSSMaxNum;
    private UITexture uiTexIcon;
    private GameObject objAss;
    private UISprite sprAss;

    private GameObject objRecall;
    private GameObject objOneKey;
    private GameObject objAddCZ;
    private GameObject objRedTipBag;
    private GameObject objRedTipAss;
    private UISkillShow objskillBtn;
    private UISSAdd objSSCZK;

    private GameObject FrameEffect00;

    private ShenShouServerInfo curShowSSInfo;

    private SSInfoThis mySSInfo;

    /// <summary>
    /// The texture name most recently requested. LoadedHander compares each loaded texture against
    /// it, so a slower load for an earlier selection cannot replace the icon of a newer one.
    /// </summary>
    private string ssIconName = string.Empty;

    /// <summary>
    /// When true, ShowUI reopens CurSSid; otherwise it starts at the first entry of the sorted
    /// list.
    /// </summary>
    public bool forUIshenshou;

    public static bool IsRefreshUI;
    public static bool IsRefreshRed = false;

    /// <summary>
    /// Computed by CheckEQTip and shown on the bag button's red tip.
    /// </summary>
    public static bool HaveEQTip = false;

    private UIPanel panelA;
    private UIScrollView uiSV;
    private UIMyWrapContent uiMyWC;
    private SpringPanel mySpring;
    private Item_SSInfo[] items = new Item_SSInfo[maxItemNum];

    private List<SSInfoThis> showList = new List<SSInfoThis>();

    public static MSGS2C_MA_IS_USE curSSUseMsg = new MSGS2C_MA_IS_USE();

    /// <summary>
    /// Every child path is a fixed string and must match the prefab exactly, including "Btn_
    /// allDischarge" with its space. Assigning onInitializeItem connects list scrolling to
    /// OnInitializeItem.
    /// </summary>
    private void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;

        uiAtk = base.transform.FindChild("Lab_atk").GetComponent<UILabel>();
        uiDef = base.transform.FindChild("Lab_def").GetComponent<UILabel>();
        uiHp = base.transform.FindChild("Lab_hp").GetComponent<UILabel>();
        uiSSMaxNum = base.transform.FindChild("Lab_num").GetComponent<UILabel>();
        uiTexIcon = base.transform.FindChild("spr_SSIcon").GetComponent<UITexture>();
        objAss = base.transform.FindChild("Btn_Ass").gameObject;
        sprAss = objAss.transform.FindChild("bg").GetComponent<UISprite>();
        objRecall = base.transform.FindChild("Btn_recall").gameObject;
        objOneKey = base.transform.FindChild("Btn_ allDischarge").gameObject;
        panelA = base.transform.FindChild("ScrollView").GetComponent<UIPanel>();
        FrameEffect00 = base.transform.FindChild("Farme/effect00 (1)").gameObject;

        uiSV = panelA.gameObject.GetComponent<UIScrollView>();
        uiMyWC = panelA.gameObject.GetComponent<UIMyWrapContent>();
        mySpring = panelA.gameObject.GetComponent<SpringPanel>();

        for (int i = 0; i < maxItemNum; i++)
        {
            // The rows are named Item_Dogz1 to Item_Dogz6. OnInitializeItem parses that suffix
            // back into an array index, so the row names and the array order must stay aligned.
            items[i] = base.transform.FindChild("ScrollView/Item_Dogz" + (i + 1)).GetComponent<Item_SSInfo>();
        }

        uiMyWC.InitThis();
        uiMyWC.onInitializeItem = OnInitializeItem;

        objRedTipBag = base.transform.FindChild("Btn_bag/RedTip").gameObject;
        objRedTipAss = base.transform.FindChild("Btn_Ass/RedTip").gameObject;

        for (int i = 0; i < 5; i++)
        {
            mySSEqs[i] = base.transform.FindChild("Item_SSEqs/Item_eq" + (i + 1)).GetComponent<Item_SSGoods>();
            mySSEqs[i].myGoodType(2);
            // Each slot gets its 1-based position, which matches GetEquipByPos(i + 1) in
            // SetSSDetail.
            mySSEqs[i].SetMyPos(i + 1);
        }

        for (int i = 0; i < 4; i++)
        {
            skillBtns[i] = base.transform.FindChild("ItemSkillls/Btn_skill" + (i + 1)).gameObject;
        }

        mySSBag = base.transform.FindChild("UIequipBag").GetComponent<UISSEquipBag>();

        objskillBtn = base.transform.FindChild("objSkillShow").GetComponent<UISkillShow>();

        objSSCZK = base.transform.FindChild("UISSAdd").GetComponent<UISSAdd>();
        objAddCZ = base.transform.FindChild("Btn_add").gameObject;

        parZHEffect = base.transform.FindChild("effect_zhuzhan").GetComponent<ParticleSystem>();

    }

    public void ShowUI()
    {
        Init();
        showList = DataManager.Instance.dogzConfig.dogzInfos;
        // SetSSDetail compares against showList[0], so the list must be sorted before the detail
        // is set.
        showList.Sort(this.sortList);
        mySSBag.Hide();
        SetBaseData();
        if (forUIshenshou)
        {
            SetSSDetail(CurSSid);
        }
        else
        {
            // This branch needs at least one entry in showList.
            SetSSDetail(showList[0].id);
        }
        ShowUIListData();
        base.gameObject.SetActive(true);
    }

    private void LoadedHander(AssetBundleLoadAssetOperation request)
    {
        // The check on this relies on Unity's overloaded equality, so a callback that arrives
        // after this component is destroyed does nothing.
        if (this != null && request != null)
        {
            Texture tex = request.GetAsset<Texture>();
            if (tex != null && tex.name == ssIconName)
            {
                uiTexIcon.mainTexture = tex;
                uiTexIcon.enabled = true;
                // An isOpen value other than 0 or 1 leaves the tint unchanged.
                if (curShowSSInfo.isOpen==0)
                {
                    uiTexIcon.color = Color.gray;
                }
                if (curShowSSInfo.isOpen == 1)
                {
                    uiTexIcon.color = Color.white;
                }
            }
            else if (tex != null && tex.name != ssIconName)
            {
                // A texture that no longer matches the current request is destroyed. The true
                // argument allows Unity to destroy it even when it is an asset.
                DestroyImmediate(tex, true);
            }
        }
    }

    private void SetBaseData()
    {
        num = (int)PlayerManager.Instance.MainPlayer.curSSCZ;
        // The add button is shown while MaxSSCZ minus 3 is below maxAddNum. For example, with
        // maxAddNum 3, a MaxSSCZ of 5 gives 2 and shows the button, while 6 gives 3 and hides it.
        objAddCZ.SetActive((int)(PlayerManager.Instance.MainPlayer.MaxSSCZ - 3) < DataManager.Instance.dogzConfig.ssCZKs.maxAddNum);
        // The counter text is built from string 900122 with an argument such as "2/5" (current
        // over maximum).
        uiSSMaxNum.text = string.Format(DataManager.Instance.GetString(900122), PlayerManager.Instance.MainPlayer.curSSCZ.ToString() + "/" + PlayerManager.Instance.MainPlayer.MaxSSCZ.ToString());
    }

    private void SetSSDetail(int SSID)
    {
        mySSInfo = DataManager.Instance.GetOneSSInfo(SSID);
        
        if (mySSInfo == null)
        {
            // An unknown id returns before CurSSid changes, so the panel keeps showing the
            // previous id.
            return;
        }
        CurSSid = SSID;
        CheckAllItemSelect();
        
        for (int i = 0; i < 4; i++)
        {
            skillBtns[i].SetActive(false);
        }

        for (int i = 0; i < mySSInfo.skillInfos.Count; i++)
        {
            // The button is renamed to Btn_skill plus the skill id, and _OnClick parses that id
            // back. A skill id of 0 therefore makes the click do nothing.
            skillBtns[i].name = "Btn_skill" + mySSInfo.skillInfos[i].id;
            skillBtns[i].transform.FindChild("lab_lv").GetComponent<UILabel>().text = "Lv." + mySSInfo.skillInfos[i].skillLv;
            skillBtns[i].transform.FindChild("spr_Icon").GetComponent<UISprite>().spriteName = mySSInfo.skillInfos[i].skillIcon;
            skillBtns[i].SetActive(true);
        }

        ShenShouServerInfo mySSInfos = PlayerManager.Instance.MainPlayer.GetSSInfos(CurSSid);
        if (mySSInfos == null)
        {
            // When the player has no server info for this id, the skills are updated but the
            // slots, stats and buttons keep the previous id's content.
            return;
        }
        curShowSSInfo = mySSInfos;
        
        for (int i = 0; i < 5; i++)
        {
            SSEquipServer mySSGds = mySSInfos.GetEquipByPos(i + 1);
            if (mySSGds == null)
            {
                mySSEqs[i].SetEqEmpty();
            }
            else
            {
                mySSEqs[i].SetData(mySSGds.EquipID, (int)mySSGds.baseIndex, (int)mySSGds.intensifyLevel);
            }
        }

        // Each stat line shows the configured base value and then, if the summed equipment bonus
        // is positive, "+" and the bonus in green.
        int baseAtk = this.GetAllEqPro(mySSInfos, 2721);//装备攻击
        int baseDef = this.GetAllEqPro(mySSInfos, 2722);
        int baseHp = this.GetAllEqPro(mySSInfos, 2723);

        uiAtk.text = string.Format(DataManager.Instance.GetString(900120), mySSInfo.atk);
        if (baseAtk>0)
        {
            uiAtk.text += "+";
            uiAtk.text += MyColor.SetColor(baseAtk.ToString(), EMyColor.Green);
        }
        
        uiDef.text = string.Format(DataManager.Instance.GetString(900121), mySSInfo.def);
        if (baseDef > 0)
        {
            uiDef.text += "+";
            uiDef.text += MyColor.SetColor(baseDef.ToString(), EMyColor.Green);
        }

        uiHp.text = string.Format(DataManager.Instance.GetString(900119), mySSInfo.hp);
        if (baseHp > 0)
        {
            uiHp.text += "+";
            uiHp.text += MyColor.SetColor(baseHp.ToString(), EMyColor.Green);
        }

        

        // The assign button shows when the entry is not in use and recall shows when it is. The
        // assign red tip also requires the entry to be open and SSZZIsFull to be false.
        objAss.SetActive(mySSInfos.isUse == 0);
        objRedTipAss.SetActive(mySSInfos.isUse == 0 && mySSInfos.isOpen == 1 && (!PlayerManager.Instance.MainPlayer.SSZZIsFull));
        Helper.SetBtnSprite(sprAss, (EBTN_TYPE)(mySSInfos.isOpen == 1 ? 1 : 3));
        objRecall.SetActive(mySSInfos.isUse == 1);
        objOneKey.SetActive(mySSInfos.isOpen == 1);

        // The first sorted entry takes its texture name from showList[0]; every other id uses
        // mySSInfo.texName.
        if (SSID == showList[0].id)
        {
            ssIconName = showList[0].texName;
        }
        else
        {
            ssIconName = mySSInfo.texName;
        }
        // The load runs as a coroutine on App.Instance, so it continues even if this object is
        // deactivated. Its result arrives later in LoadedHander.
        App.Instance.StartCoroutine(AssetBundleManager.loader.LoadTexture(ssIconName, LoadedHander));

        objRedTipBag.SetActive(HaveEQTip);

        FrameEffect00.SetActive(mySSInfos.isOpen == 1);

    }

    /// <summary>
    /// Walks positions 1 to 5 of dicEquip and adds one value per equipped item. If an item has
    /// several addInfo entries of the requested type, only the last one counts. For example, items
    /// in slots 1 and 3 with bonuses of 10 and 15 return 25. Every equipped baseIndex must resolve
    /// through GetGoods.
    /// </summary>
    private int GetAllEqPro(ShenShouServerInfo ssi, int type)
    {
        int mAll = 0;
        if (ssi.dicEquip.Count==0)
        {
            return 0;
        }
        for (int i = 1; i <= 5; i++)
        {
            int mBase = 0;
            if (ssi.dicEquip.ContainsKey(i))
            {
                GoodsData gd = GoodsManager.Instance.GetGoods((int)ssi.dicEquip[i].baseIndex);

                for (int j = 0; j < gd.addInfo.Count; j++)
                {
                    if (gd.addInfo[j].Type == type)
                    {
                        mBase = gd.addInfo[j].Value;
                    }
                }
            }
            mAll += mBase;
        }
        return mAll;
    }

    public static void CheckEQTip()
    {
        // The flag is reset first so that a stale true clears. It stays false when there is no
        // main player.
        HaveEQTip = false;
        List<SSInfoThis> allList = DataManager.Instance.dogzConfig.dogzInfos;
        if (PlayerManager.Instance.MainPlayer == null)
        {
            return;
        }
        for (int i = 0; i < allList.Count; i++)
        {
            ShenShouServerInfo ssi = PlayerManager.Instance.MainPlayer.GetSSInfos(allList[i].id);
            // The loop stops at the first configured id whose server info reports NeedShowRed.
            if (ssi != null && ssi.NeedShowRed)
            {
                HaveEQTip = true;
                return;
            }
        }
    }

    /// <summary>
    /// Passes CurSSid to every row's SetCheck, so all six rows update against the new selection.
    /// </summary>
    private void CheckAllItemSelect()
    {
        for (int i = 0; i < maxItemNum; i++)
        {
            items[i].SetCheck(CurSSid);
        }
    }

    private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // This only acts when there are more than six entries, which matches the scrolling branch
        // of ShowUIListData.
        if (showList.Count<7 || !bInit)
        {
            return;
        }
        if (go.name.StartsWith("Item_Dogz"))
        {
            int index = 0;
            int.TryParse(go.name.Replace("Item_Dogz", string.Empty), out index);
            // realIndex runs from 0 down to minIndex, so its absolute value is the data index. For
            // example, with 8 entries a realIndex of -7 shows showList[7]. Indexes past the end
            // hide the row.
            int RealDateIndex = Mathf.Abs(realIndex);
            if (RealDateIndex > showList.Count - 1)
            {
                items[index - 1].Hide();
            }
            else
            {
                items[index - 1].SetData(showList[RealDateIndex]);
            }
        }
    }

    public void ShowUIListData()
    {
        if (showList.Count == 0) return;
        // The wrap range runs from 1 - Count to 0; for example, 10 entries give minIndex -9 and
        // maxIndex 0. Rows are stacked downward by itemSize.
        if (showList.Count > maxItemNum)
        {
            uiMyWC.maxIndex = 0;
            uiMyWC.minIndex = 1 - showList.Count;

            for (int i = 0; i < maxItemNum; i++)
            {
                items[i].gameObject.SetActive(true);
                items[i].transform.localPosition = new Vector3(0f, -uiMyWC.itemSize * i);
                items[i].SetData(showList[i]);
            }
            uiSV.ResetPosition();
        }
        else
        {
            uiMyWC.minIndex = 1 - showList.Count;
            for (int i = 0; i < maxItemNum; i++)
            {
                items[i].transform.localPosition = new Vector3(0f, -uiMyWC.itemSize * i);
                if (i >= showList.Count)
                {
                    // In the short-list branch, rows beyond the entry count are hidden.
                    items[i].Hide();
                }
                else
                {
                    items[i].SetData(showList[i]);
                }
            }
            uiSV.ResetPosition();
        }
        // Disabling the spring stops any running animation, and the panel is then set directly to
        // a fixed position and clip offset.
        mySpring.enabled = false;
        panelA.transform.localPosition = new Vector3(515f, 238f);
        panelA.clipOffset = new Vector2(20f, 0f);
    }

    /// <summary>
    /// Sorts ascending by id, with the same result as id.CompareTo.
    /// </summary>
    private int sortList(SSInfoThis dzInfoa, SSInfoThis dzinfob)
    {
        if (dzInfoa.id < dzinfob.id)
        {
            return -1;
        }
        else if (dzInfoa.id == dzinfob.id)
        {
            return 0;
        }
        else
        {
            return 1;
        }
    }

    //Btn_bag
    //Btn_Ass
    //Btn_recall
    //Btn_add
    //Btn_ allDischarge
    //Btn_skill1 4
    public void _OnClick(string name)
    {
        
        // Skill buttons are handled first because their names carry the skill id. For example,
        // "Btn_skill12" yields 12, which is looked up together with CurSSid.
        if (name.StartsWith("Btn_skill"))
        {
            int skIndex = 0;
            int.TryParse(name.Replace("Btn_skill", string.Empty), out skIndex);
            if (skIndex != 0)
            {
                SSskillInfos CurSkillInfos = DataManager.Instance.GetSSSkillINfoByID(CurSSid, skIndex);
                objskillBtn.SetData(CurSkillInfos);
            }
            return;
        }
        switch (name)
        {
            case "Btn_bag":
                // Resets UISSEquipBag.curPos to 0 before the bag opens at position 0.
                UISSEquipBag.curPos = 0;
                mySSBag.ShowUI(0);
                break;
            case"Btn_Ass":
                if (PlayerManager.Instance.MainPlayer.SSZZIsFull)
                {
                    UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(900147));
                    return;
                }
                MSGC2S_MA_USE mymsg1 = new MSGC2S_MA_USE();
                mymsg1.nMAID = (uint)CurSSid;
                mymsg1.nUse = 1;
                NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(mymsg1));
                break;
            case "Btn_recall":
                MSGC2S_MA_USE mymsg2 = new MSGC2S_MA_USE();
                mymsg2.nMAID = (uint)CurSSid;
                mymsg2.nUse = 0;
                NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(mymsg2));
                break;
            case "Btn_add":
                objSSCZK.ShowUI();
                break;
            case "Btn_ allDischarge":
                // An entry in use needs confirmation first, and OnMessageEvent sends the request
                // only after OK. An entry not in use sends at once, without the bag-count check.
                if (curShowSSInfo != null && curShowSSInfo.isUse == 1)
                {
                    UIManager.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, 900148, MessageDisposType.UISSUnEQ, OnMessageEvent);
                }
                else
                {
                    SendOneKeyUnEQ();
                }
                break;
        }
    }

    private void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        switch (messageType)
        {
            case MessageDisposType.UISSUnEQ:
                if (Event == EBtnType.OK)
                {
                    // A bag count of 84 or more shows the full-bag notice instead of sending the
                    // request.
                    if (PlayerManager.Instance.MainPlayer.SSBagEquipList.Count >= 84)
                    {
                        DataManager.Instance.ShowPlayerShenShouBagFull(true);
                    }
                    else
                    {
                        this.SendOneKeyUnEQ();
                    }
                }
                break;
        }
    }

    private void SendOneKeyUnEQ()
    {
        MSGC2S_MA_EQUIP_DOWN_ALL mymsg = new MSGC2S_MA_EQUIP_DOWN_ALL();
        mymsg.nMAID = (uint)CurSSid;
        NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(mymsg));
    }

    public void OpenBag(int bPos)
    {
        mySSBag.ShowUI(bPos);
    }

    public void Hide()
    {
        base.gameObject.SetActive(false);
    }

    public void RefreshAllItem()
    {
        for (int i = 0; i < maxItemNum; i++)
        {
            items[i].refreshMe();
        }
    }

    void FixedUpdate()
    {
        // Before Init has run, any requests stay set and are handled in the first FixedUpdate
        // after Init.
        if (!bInit)
        {
            return;
        }

        // The id switch runs before the effect check, so an effect request for the newly selected
        // id matches in the same step.
        if (wantShowSSID > 0)
        {
            CurSSid = wantShowSSID;
            SetSSDetail(CurSSid);
            wantShowSSID = 0;
        }

        if (showZZEffectID > 0)
        {
            if (showZZEffectID == CurSSid)
            {
                parZHEffect.Play();
            }
            showZZEffectID = 0;
        }
        // A full refresh redraws the detail, every row and the counter for the current id.
        if (IsRefreshUI)
        {
            IsRefreshUI = false;
            int SSID = CurSSid;
            SetSSDetail(SSID);
            RefreshAllItem();
            SetBaseData();
        }
        if (IsRefreshRed)
        {
            IsRefreshRed = false;
            objRedTipBag.SetActive(HaveEQTip);
        }
    }
}
