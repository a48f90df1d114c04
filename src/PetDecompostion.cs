/*
 * Builds the pet decomposition panel: pet IDs are added to or removed from a static list, and
 * after each change SetShowData rebuilds one merged list of reward goods for the listed pets and
 * shows it in eight Item_PetDecompostion slots. Rewards come from each pet's star table entry plus
 * its experience converted into three item IDs, with UpdateDecompostionGoods merging entries that
 * share an ID. The decompose button sends the whole list to the server, first asking for
 * confirmation when a listed pet has quality 4 or higher. FixedUpdate polls the static bShowEffect
 * flag, so other code can set it to play the effect and sound once.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One reward slot; clicking it shows a goods tip only after SetData has resolved a goods entry,
/// since Hide and a failed lookup leave gData null.
/// </summary>
public class Item_PetDecompostion : MonoBehaviour
{
    bool bInit = false;

    UILabel labNum;
    UISprite sprIcon;
    UISprite sprQuan;
    GoodsData gData;
    /// <summary>
    /// FindChild runs only on the first call; the bInit guard lets SetData call this on every
    /// refresh.
    /// </summary>
    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;

        sprIcon = transform.FindChild("SprIcon").GetComponent<UISprite>();
        sprQuan = transform.FindChild("sprQuan").GetComponent<UISprite>();
        labNum = transform.FindChild("Lab_N").GetComponent<UILabel>();
    }

    public void Hide()
    {
        // Clearing gData means a click on a hidden slot opens no tip.
        gData = null;
        gameObject.SetActive(false);
    }

    void OnClick()
    {
        if (gData != null)
        {
            UnitySingleton<UIManager>.Instance.ShowGoodsTip(gData, GoodsPosType.OtherDefault, null);
        }
    }

    public void SetData(PetDecompostionGoods goods)
    {
        // The slot is activated before the lookup, so if GoodsManager has no entry for suffid the
        // slot stays visible with its earlier label and icon.
        gameObject.SetActive(true);
        InitComponent();
        gData = UnitySingleton<GoodsManager>.Instance.GetGoods(goods.suffid);
        if (gData == null)
            return;
        // The count is drawn only for two or more, e.g. amonut 1 gives an empty label and 5 gives
        // "5".
        labNum.text = goods.amonut >= 2 ? goods.amonut.ToString() : string.Empty;
        sprIcon.spriteName = gData.IconName;
        Helper.SetGoodQualityName(sprQuan, gData.Quality);
    }
}

public class UIPetDecompostion : MonoBehaviour
{
    bool bInit = false;
    UISprite sprIcon;
    UISprite sprQuan;

    Transform tranCheck;

    /// <summary>
    /// Fixed at eight slots; SetShowData hides slots past the end of curDecompostionGoods, so goods
    /// beyond the eighth entry are not displayed.
    /// </summary>
    Item_PetDecompostion[] itemGoods = new Item_PetDecompostion[8];
    public List<PetDecompostionGoods> curDecompostionGoods = new List<PetDecompostionGoods>();

    ParticleSystem objEffect;
    /// <summary>
    /// Static, so the flag and the pet list are shared by every instance and survive Hide and Show
    /// until SetEmpty clears the list.
    /// </summary>
    public static bool bShowEffect = false;
    public static List<uint> willDecompostionPetList = new List<uint>();

    /// <summary>
    /// 0 means no choice checkbox is selected; the three choice buttons set 1 to 3.
    /// </summary>
    int curCheck = 0;
    bool HaveSpecialPet = false;
    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        sprIcon = transform.FindChild("SprPet").GetComponent<UISprite>();
        sprQuan = transform.FindChild("SprPetQuan").GetComponent<UISprite>();

        tranCheck = transform.FindChild("Toggles/Checkmark");
        objEffect = transform.FindChild("effect").GetComponent<ParticleSystem>();
        for (int i = 0; i < 8; i++)
        {
            itemGoods[i] = transform.FindChild("Items/Item_Goods" + (i + 1).ToString()).GetComponent<Item_PetDecompostion>();
        }
    }

    /// <summary>
    /// Returns the panel to its no-pet state; DelPetDecomposionList also calls it when the last pet
    /// is removed.
    /// </summary>
    public void SetEmpty()
    {
        InitComponent();
        sprIcon.enabled = false;
        sprQuan.enabled = false;
        curDecompostionGoods.Clear();
        willDecompostionPetList.Clear();
        curCheck = 0;
        HaveSpecialPet = false;
        tranCheck.gameObject.SetActive(false);
        for (int i = 0; i < 8; i++)
        {
            itemGoods[i].Hide();
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
        SetEmpty();
    }

    public bool PetIsFull()
    {
        // 10 matches the length of the ID array built in SendDecomposion.
        return willDecompostionPetList.Count >= 10;
    }

    public void AddPetDecomposion(uint pID)
    {
        // List.Add accepts duplicates, so a pet added twice is counted twice in the rewards.
        willDecompostionPetList.Add(pID);
        SetShowData();
    }

    public bool PetIsInDecompostionPetList(uint pID)
    {
        return willDecompostionPetList.Contains(pID);
    }

    public void DelPetDecomposionList(uint pID)
    {
        willDecompostionPetList.Remove(pID);
        // Removing the last pet falls back to SetEmpty so the pet icon is hidden and all slots are
        // cleared.
        if (willDecompostionPetList.Count > 0)
            SetShowData();
        else
            SetEmpty();
    }

    void SetShowData()
    {
        InitComponent();
        // Everything is recomputed on each change, so the flag and goods list are reset before the
        // loop.
        HaveSpecialPet = false;
        curDecompostionGoods.Clear();
        for (int i = 0; i < willDecompostionPetList.Count; i++)
        {
            PetData pData = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPetData(willDecompostionPetList[i]);
            PetSarInfo pSInfo = UnitySingleton<DataManager>.Instance.GetPetStar(pData.Index, pData.Quality, pData.startRank);
            // This is checked before the star lookup, so a quality 4+ pet still requires
            // confirmation even when its star info is missing and its rewards are skipped.
            if (pData.Quality >= 4)
            {
                HaveSpecialPet = true;
            }
            if (pSInfo == null)
            {
                if(LOG.LogError)
                    Debug.LogError("Can't Find Pet Star By Index :" + pData.Index);
                continue;
            }
            // Only the first listed pet sets the large icon, and only if its star info was found.
            if (i == 0)
            {
                sprIcon.enabled = true;
                sprIcon.spriteName = UnitySingleton<DataManager>.Instance.GetPetIconName(pData.Index);
                Helper.SetPetQualityName(sprQuan, pData.Quality);
            }
            PetDecompostionGoods temp;
            for (int j = 0; j < pSInfo.pDGs.Count; j++)
            {
                // A fresh object is made per entry because UpdateDecompostionGoods either stores
                // the instance it receives or adds to a stored entry's amonut in place.
                temp = new PetDecompostionGoods();
                temp.amonut = pSInfo.pDGs[j].amonut;
                temp.suffid = pSInfo.pDGs[j].suffid;
                UpdateDecompostionGoods(temp);
            }
            // Experience is turned into items greedily from PetDrugExp[0] down to [2]: with values
            // 1000, 100 and 10 and allExp 2345, this gives 2 of 34005, the remaining 345 gives 3
            // of 34004, and the remaining 45 gives 5 of 34003.
            int allExp = (int)pData.CurExp + UnitySingleton<DataManager>.Instance.GetPetLevelExp(pData.Index, pData.level);
            int drugAmount = allExp / UnitySingleton<DataManager>.Instance.PetDrugExp[0];
            UpdateDecompostionGoods(34005, drugAmount);
            allExp = allExp % UnitySingleton<DataManager>.Instance.PetDrugExp[0];

            drugAmount = allExp / UnitySingleton<DataManager>.Instance.PetDrugExp[1];
            UpdateDecompostionGoods(34004, drugAmount);
            allExp = allExp % UnitySingleton<DataManager>.Instance.PetDrugExp[1];

            // The last tier rounds up, so any leftover experience yields at least one item; zero
            // counts from earlier tiers are dropped by UpdateDecompostionGoods.
            drugAmount = Mathf.CeilToInt(allExp / (float)UnitySingleton<DataManager>.Instance.PetDrugExp[2]);
            UpdateDecompostionGoods(34003, drugAmount);
        }

        for (int i = 0; i < 8; i++)
        {
            // Slots past the goods count are hidden, e.g. three goods fill slots 0 to 2 and hide 3
            // to 7.
            if(i > curDecompostionGoods.Count - 1)
            {
                itemGoods[i].Hide();
            }
            else
            {
                itemGoods[i].SetData(curDecompostionGoods[i]);
            }
        }
    }

    void UpdateDecompostionGoods(int gID, int amount)
    {
        PetDecompostionGoods temp = new PetDecompostionGoods();
        temp.suffid = gID;
        temp.amonut = amount;
        UpdateDecompostionGoods(temp);
    }

    /// <summary>
    /// Merges by suffid: a matching entry's amonut grows and the passed object is not kept;
    /// otherwise the object itself is appended. Amounts of zero or less are ignored.
    /// </summary>
    void UpdateDecompostionGoods(PetDecompostionGoods goods)
    {
        if (goods.amonut <= 0)
            return;
        for (int i = 0; i < curDecompostionGoods.Count; i++)
        {
            if (curDecompostionGoods[i].suffid == goods.suffid)
            {
                curDecompostionGoods[i].amonut += goods.amonut;

                return;
            }
        }
        curDecompostionGoods.Add(goods);
    }

    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            case "ChoiceDNomal":
                {
                    SetCheckType(1, true);
                    break;
                }
            case "ChoiceDSpecial":
                {
                    SetCheckType(2, true);
                    break;
                }
            case "ChoiceDHighRare":
                {
                    SetCheckType(3, true);
                    break;
                }
            case "Btn_PetDecomposition":
                {
                    // Quality 4+ pets go through a confirm dialog; OnMessageEvent then sends only
                    // when OK is pressed.
                    if (HaveSpecialPet)
                    {
                        UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, 100124, MessageDisposType.DECOMPOSE_PET, OnMessageEvent, null);
                    }
                    else
                    {
                        SendDecomposion();
                    }
                    break;
                }
        }
    }

    void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        if (Event == EBtnType.OK)
        {
            SendDecomposion();
        }
    }

    void SendDecomposion()
    {
        MSGC2S_DECOMPOSENEWPET send = new MSGC2S_DECOMPOSENEWPET();
        // Always ten IDs; positions past the list's end are padded with 0.
        send.nPetID = new uint[10];
        for (int i = 0;i < 10;i ++)
        {
            if(i < willDecompostionPetList.Count)
            {
                send.nPetID[i] = willDecompostionPetList[i];
            }
            else
            {
                send.nPetID[i] = 0;
            }
        }
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(send));
    }
    /// <summary>
    /// Choosing the current nonzero position toggles it off; another position moves the checkmark
    /// to x = 170 * (cPos - 1), i.e. 0, 170 or 340. With NeedRefresh the static UIPet.bFilter flag
    /// is set in both cases, and passing 0 while nothing is selected only sets that flag.
    /// </summary>
    public void SetCheckType(int cPos, bool NeedRefresh)
    {
        if (cPos == curCheck && curCheck != 0)
        {
            curCheck = 0;
            tranCheck.gameObject.SetActive(false);
            if (NeedRefresh)
            {
                UIPet.bFilter = true;
            }
            return;
        }
        if (cPos != curCheck)
        {
            curCheck = cPos;
            tranCheck.gameObject.SetActive(true);
            tranCheck.localPosition = new Vector3(170 * (curCheck - 1), 21, 0);
        }

        if (NeedRefresh)
        {
            UIPet.bFilter = true;
        }
    }

    void FixedUpdate()
    {
        // The flag is cleared after one play, so each set produces one effect and one sound.
        if (bShowEffect)
        {
            objEffect.Play();
            UnitySingleton<SoundManager>.Instance.PlaySoundForce(2009, false);
            bShowEffect = false;
        }
    }

    public int GetCheckType()
    {
        return curCheck;
    }
}
