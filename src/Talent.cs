/*
 * Builds the pet talent panel. UIPetTalent.SetData fills three Item_Talents slots, one per talent
 * group of the pet: a group where the pet has learned either of its two talents shows
 * Item_TalentSkill with level, descriptions, cost and an upgrade button, and a group with neither
 * shows Item_TalentChoice. Upgrades and point resets are sent to the server for UIPet.CurShowPet;
 * a reset first requires a learned talent and shows a confirm dialog only when the gem balance
 * covers the cost. The static upTalentID is polled in FixedUpdate to replay the upgrade effect on
 * the matching slot.
 */
using UnityEngine;

public class Item_TalentSkill : MonoBehaviour
{
    bool bInit = false;

    UILabel labCurDesc;
    UILabel labNextDesc;
    UILabel labName;
    UILabel labLv;
    UILabel labNeed;
    UILabel labCost;

    UISprite sprIcon;
    UISprite sprQua;

    /// <summary>
    /// Decides both the button tint and whether Btn_Up sends a request; reset to false on every
    /// ShowData.
    /// </summary>
    bool canUp = false;
    uint talentID = 0;

    UISprite sprBtn;

    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        labCurDesc = transform.FindChild("LabDesc").GetComponent<UILabel>();
        labNextDesc = transform.FindChild("LabDescN").GetComponent<UILabel>();
        labName = transform.FindChild("LabName").GetComponent<UILabel>();
        labLv = transform.FindChild("LabLV").GetComponent<UILabel>();
        labNeed = transform.FindChild("LabNeed").GetComponent<UILabel>();
        labCost = transform.FindChild("LabCost").GetComponent<UILabel>();

        sprIcon = transform.FindChild("sprIcon").GetComponent<UISprite>();
        sprQua = transform.FindChild("sprQuan").GetComponent<UISprite>();

        sprBtn = transform.FindChild("Btn_Up/Bg").GetComponent<UISprite>();
    }

    public void ShowData(PetTalentAddInfo talentInfo,int pStar,int pQua,int havePoint)
    {
        InitComponent();
        gameObject.SetActive(true);
        // State is reset first, so a talent unknown to DataManager leaves an empty need label and
        // a grey button.
        canUp = false;
        labNeed.text = string.Empty;
        string curDesc = string.Empty;

        if (UnitySingleton<DataManager>.Instance.GameHaveThisPetTalent((int)talentInfo.TalentID))
        {
            talentID = talentInfo.TalentID;
            PetTalentInfo pTInfo = UnitySingleton<DataManager>.Instance.GetPetTalentInfo((int)talentInfo.TalentID);
            sprIcon.spriteName = pTInfo.IconName;
            labName.text = UnitySingleton<DataManager>.Instance.GetString(pTInfo.NameIndex);

            PetTalentLevel pTLCur = UnitySingleton<DataManager>.Instance.GetPetTalentLevelInfo(pTInfo, (int)talentInfo.TalentLv);
            PetTalentLevel pTLNext = UnitySingleton<DataManager>.Instance.GetPetTalentLevelInfo(pTInfo, (int)talentInfo.TalentLv + 1);

            int MaxLevel = pTInfo.petTLevel.Count;
            // Reads current over maximum level, e.g. level 2 of 5 levels shows (2/5).
            labLv.text = "(" + talentInfo.TalentLv.ToString() + "/" + MaxLevel.ToString() + ")";
            if (pTLCur != null)
            {
                Helper.SetSkillQualityName(sprQua, pTLCur.Quality);


                // The description format is filled with LabDPro split on full-width commas, one
                // format argument per part.
                curDesc = string.Format(UnitySingleton<DataManager>.Instance.GetString(pTLCur.LabDesc), pTLCur.LabDPro.Split('，')); ;
                labCurDesc.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(100535), curDesc);
                
                
            }

            // At the last level, or with no next-level data, the cost reads 0, the next
            // description is cleared and upgrading is off.
            if (MaxLevel == talentInfo.TalentLv || pTLNext == null)
            {
                labNeed.text = UnitySingleton<DataManager>.Instance.GetString(100102);
                labCost.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(100103), 0);
                labNextDesc.text = string.Empty;
                canUp = false;
            }
            else
            {
                if (pTLNext != null)
                {
                    curDesc = string.Format(UnitySingleton<DataManager>.Instance.GetString(pTLNext.LabDesc), pTLNext.LabDPro.Split('，')); ;
                    labNextDesc.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(100537), curDesc);
                    labCost.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(100103), pTLNext.point);

                    // Upgrading needs enough points and either a quality above condquality, or
                    // equal quality with enough stars: with condquality 3 and condrank 2, quality
                    // 4 at star 0 passes but quality 3 at star 1 fails.
                    if ((havePoint >= pTLNext.point && pQua > pTLNext.condquality)
        || (havePoint >= pTLNext.point && pQua == pTLNext.condquality && pStar >= pTLNext.condrank))
                    {
                        labNeed.text = string.Empty;
                        canUp = true;
                    }
                    else
                    {
                        // The requirement text appears only when stars or quality fall short; if
                        // both meet their minimums and only points are lacking, labNeed stays
                        // empty.
                        if ((pStar < pTLNext.condrank || pQua < pTLNext.condquality))
                        {
                            labNeed.text = UnitySingleton<DataManager>.Instance.GetString(pTLNext.UpDescIndex);
                        }
                        canUp = false;
                    }
                }

            }
            

        }
        sprBtn.color = canUp ? Color.white : Color.grey;
    }

    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Up":
                {
                    // Sends only when the last ShowData allowed it, naming the pet on display and
                    // the stored talentID.
                    if (canUp)
                    {
                        MSGC2S_TALENTUPNEWPET send = new MSGC2S_TALENTUPNEWPET();
                        send.nPetID = UIPet.CurShowPet.ID;
                        send.nTalentID = talentID;
                        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(send));
                    }
                    break;
                }
            default:
                break;
        }

    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}

public class Item_Talents : MonoBehaviour
{
    Item_TalentSkill itemTalentSkill;
    Item_TalentChoice ItemTalentChoice;

    GameObject objUpEffect;

    /// <summary>
    /// 2 while the learned-talent view is shown, 1 while the choice view is shown, 0 before any
    /// SetData.
    /// </summary>
    int curShowType = 0;
    uint curTalentID = 0;

    bool bInit = false;
    public void ShowUpEffect(uint upID)
    {
        // Replays only in the learned view for the same talent; turning the object off first
        // re-enables it even if it was still active.
        if (curShowType == 2 && curTalentID == upID)
        {
            objUpEffect.SetActive(false);
            objUpEffect.SetActive(true);
        }
    }
    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;

        itemTalentSkill = transform.FindChild("SureTalent").GetComponent<Item_TalentSkill>();
        ItemTalentChoice = transform.FindChild("TalentChose").GetComponent<Item_TalentChoice>();
        objUpEffect = itemTalentSkill.transform.FindChild("effect").gameObject;
    }

    public void SetData(PetTalentAddInfo talentInfo, int pStar, int pQua, int havePoint)
    {
        InitComponent();
        curShowType = 2;
        objUpEffect.SetActive(false);
        // ShowUpEffect compares against this ID.
        curTalentID = talentInfo.TalentID;
        itemTalentSkill.ShowData(talentInfo, pStar, pQua, havePoint);
        ItemTalentChoice.Hide();
    }
    public void SetData(PetTalentInfo pTIA, PetTalentInfo pTIB, bool CanChoice, int strNeed)
    {
        InitComponent();
        curShowType = 1;
        objUpEffect.SetActive(false);
        curTalentID = 0;
        ItemTalentChoice.SetData(pTIA, pTIB, CanChoice, strNeed);
        itemTalentSkill.Hide();
    }
}

public class UIPetTalent : MonoBehaviour
{
    bool bInit = false;

    UILabel labAptiude;

    /// <summary>
    /// Both are set by SetData and read by ClearTalentPoints.
    /// </summary>
    uint TalentClearCost = 0;
    bool CanClearPoint;

    Item_Talents[] talents = new Item_Talents[3];

    /// <summary>
    /// Static and polled in FixedUpdate; a nonzero value is offered to all three slots, only the
    /// slot showing that talent plays the effect, and it is then reset to 0.
    /// </summary>
    public static uint upTalentID = 0;

    void FixedUpdate()
    {
        // talents is filled by InitComponent, so nothing is read before it has run.
        if (!bInit)
            return;
        if (upTalentID > 0)
        {
            for (int i = 0; i < 3; i++)
            {
                talents[i].ShowUpEffect(upTalentID);
            }
            upTalentID = 0;
        }
    }

    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        labAptiude = transform.FindChild("Lab_Aptitude").GetComponent<UILabel>();
        for (int i = 0; i < 3; i++)
        {
            talents[i] = transform.FindChild("Item_Talents" + (i + 1).ToString()).GetComponent<Item_Talents>();
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void ClearTalentPoints()
    {
        string content = string.Empty;
        if (!CanClearPoint)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(100543));
            return;
        }
        
        // Too few gems shows an OK-only notice; otherwise a confirm dialog calls OnMessageEvent.
        if(TalentClearCost > GameCurrency.Gem)
        {
            content = string.Format(UnitySingleton<DataManager>.Instance.GetString(100116),TalentClearCost);
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, content, MessageDisposType.NULL, null, null);
        }
        else
        {
            content = string.Format(UnitySingleton<DataManager>.Instance.GetString(100117), TalentClearCost);
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, content, MessageDisposType.CLEAR_PETTALENT, OnMessageEvent, null);
        }

    }

    public void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        // Checks the dialog type as well as the button, so only a confirmed reset sends the
        // request.
        if (messageType == MessageDisposType.CLEAR_PETTALENT && Event == EBtnType.OK)
        {
            MSGC2S_REVOKETALENTPOINTNEWPET send = new MSGC2S_REVOKETALENTPOINTNEWPET();
            send.nPetID = UIPet.CurShowPet.ID;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(send));
        }
    }

    public void SetData(PetData pData)
    {
        InitComponent();
        labAptiude.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(100115), pData.TalentPoint);

        OnePetInfo pInfo = UnitySingleton<DataManager>.Instance.GetPetInfoByIndex(pData.Index);
        if (pInfo == null)
        {
            gameObject.SetActive(false);
            if(LOG.LogError)
                Debug.LogError("Not Find This Pet By Index " + pData.Index);
            return;
        }

        TalentClearCost = pInfo.baseinfo.RevokeGem;

        gameObject.SetActive(true);
        // Reset before the three groups; any group with a learned talent sets it true.
        CanClearPoint = false;
        SetPetTalentGroup(1, pInfo, pData);
        SetPetTalentGroup(2, pInfo, pData);
        SetPetTalentGroup(3, pInfo, pData);
    }

    void SetPetTalentGroup(int group,OnePetInfo pInfo,PetData pData)
    {
        PetTalentIInfo pTalent = pInfo.petTalent.GetTalentInfo(group);

        // Groups 1 to 3 map to slots 0 to 2.
        int index = group - 1;
        if (pTalent != null)
        {
            talents[index].gameObject.SetActive(true);
            // Used only for the choice view; both the star and quality thresholds must be met.
            bool CanHaveTalent = pData.startRank >= pTalent.OpenStar && pData.Quality >= pTalent.OpenQuality;

            // SID1 is checked first, so if both talents are found only SID1's entry is shown.
            PetTalentAddInfo haveTalent = pData.GetTalentAddInfo(pTalent.SID1);
            if (haveTalent != null)
            {
                talents[index].SetData(haveTalent, pData.startRank, pData.Quality,(int)pData.TalentPoint);
                CanClearPoint = true;
            }
            else
            {
                haveTalent = pData.GetTalentAddInfo(pTalent.SID2);
                if (haveTalent != null)
                {
                    talents[index].SetData(haveTalent, pData.startRank, pData.Quality, (int)pData.TalentPoint);
                    CanClearPoint = true;
                }
                else
                {
                    // Neither talent is learned, so the slot offers both SID1 and SID2, with
                    // LearnDesc passed as the requirement argument.
                    talents[index].SetData(UnitySingleton<DataManager>.Instance.GetPetTalentInfo(pTalent.SID1), UnitySingleton<DataManager>.Instance.GetPetTalentInfo(pTalent.SID2), CanHaveTalent, pTalent.LearnDesc);
                }
            }
        }
        else
        {
            // A group without talent info hides its slot.
            talents[index].gameObject.SetActive(false);
        }
    }
}
