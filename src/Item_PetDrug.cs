/*
 * A list entry for one feed item used on the pet currently shown by UIPet. SetData fills the
 * labels, the item icon and both button sprites from a PetFeedInfo and an owned count.
 * UpdateDragNum later refreshes the count and the red tip. The two send methods build the same
 * feed request, one for a single unit and one for the whole held amount. SetData must run first,
 * because it is the only caller of InitComponent, which binds the child widgets the other methods
 * use.
 */
using UnityEngine;

public class Item_PetDrug : MonoBehaviour 
{
    private UILabel labName;
    private UILabel labAffect;
    private UILabel labNUm;
    private UISprite sprFeed;
    private UISprite sprFeedAll;
    private GameObject objRedTip;
    private Item_Good item;
    private int drugID;
    private int drugNum;
    private int gIndex;
    private bool bInit;

    private bool CanUse;

    /// <summary>
    /// Looks up the child widgets once; later calls return early because of bInit, so repeated
    /// SetData calls do not search the hierarchy again.
    /// </summary>
    private void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        labName = transform.FindChild("Lab_Name").GetComponent<UILabel>();
        labAffect = transform.FindChild("Lab_Affect").GetComponent<UILabel>();
        labNUm = transform.FindChild("Lab_Num").GetComponent<UILabel>();
        sprFeed = transform.FindChild("Btn_Fit/Background").GetComponent<UISprite>();
        sprFeedAll = transform.FindChild("Btn_FitAll/Background").GetComponent<UISprite>();
        objRedTip = transform.FindChild("Btn_FitAll/sprRed").gameObject;
        item = transform.FindChild("Item_Goods").GetComponent<Item_Good>();
    }

    /// <summary>
    /// Refreshes the count label and button sprites after the held amount changes, then
    /// re-evaluates the red tip, which SetData does not do.
    /// </summary>
    public void UpdateDragNum(int amont)
    {
        labNUm.text = UnitySingleton<DataManager>.Instance.GetString(100104) + amont.ToString();
        drugNum = amont;
        // Both send methods check CanUse, so a count of zero or less blocks feeding.
        CanUse = drugNum > 0;
        Helper.SetBtnSprite(sprFeed, CanUse ? EBTN_TYPE.BTN_1 : EBTN_TYPE.BTN_JY);
        Helper.SetBtnSprite(sprFeedAll, CanUse ? EBTN_TYPE.BTN_GREEN : EBTN_TYPE.BTN_JY);
        CheckShowRedTip();
    }

    /// <summary>
    /// Requests feeding one unit; with none held it shows the missing-goods tip for this item's
    /// goods index instead.
    /// </summary>
    public void SendFeedPet()
    {
        if (!CanUse)
        {
            UnitySingleton<UIManager>.Instance.ShowNoGoodTip(gIndex);
            return;
        }
        MSGC2S_FEEDNEWPET sendMSG = new MSGC2S_FEEDNEWPET();
        sendMSG.nPetID = UIPet.CurShowPet.ID;
        sendMSG.nFeedID = (uint)drugID;
        sendMSG.nFeedCount = 1;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(sendMSG));
    }

    /// <summary>
    /// Unlike SendFeedPet, this returns silently when nothing is held; otherwise it feeds the whole
    /// stored count, e.g. 3 held sends nFeedCount 3.
    /// </summary>
    public void SendFeedPetForAll()
    {
        if (!CanUse)
        {
            return;
        }
        MSGC2S_FEEDNEWPET sendMSG = new MSGC2S_FEEDNEWPET();
        sendMSG.nPetID = UIPet.CurShowPet.ID;
        sendMSG.nFeedID = (uint)drugID;
        sendMSG.nFeedCount = (uint)drugNum;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(sendMSG));
    }

    /// <summary>
    /// The tip can only light up for the pet that is the player's fight pet, and only when some of
    /// this item is held and UIPetDetailInfo.fightPetCanLU is set.
    /// </summary>
    public void CheckShowRedTip()
    {
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null && UIPet.CurShowPet.ID == UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerFightPetID())
        {
            objRedTip.SetActive(drugNum > 0 && UIPetDetailInfo.fightPetCanLU);
        }
        else
        {
            objRedTip.SetActive(false);
        }
    }
    
    /// <summary>
    /// amont is the owned count; it sets CanUse and drugNum the same way UpdateDragNum does.
    /// </summary>
    public void SetData(PetFeedInfo fInfo, int amont)
    {
        InitComponent();
        drugID = fInfo.id;
        CanUse = amont > 0;
        drugNum = amont;
        gIndex = fInfo.goodIndex;
        labName.text = UnitySingleton<DataManager>.Instance.GetString(fInfo.NameIndex);
        labAffect.text = UnitySingleton<DataManager>.Instance.GetString(fInfo.labPro) + fInfo.addexp.ToString();
        labNUm.text = UnitySingleton<DataManager>.Instance.GetString(100104) + amont.ToString();
        item.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(fInfo.goodIndex));
        Helper.SetBtnSprite(sprFeed, CanUse ? EBTN_TYPE.BTN_1 : EBTN_TYPE.BTN_JY);
        Helper.SetBtnSprite(sprFeedAll, CanUse ? EBTN_TYPE.BTN_GREEN : EBTN_TYPE.BTN_JY);
    }
}
