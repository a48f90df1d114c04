/*
 * Shows one honor-target reward row: SetData writes the target's Honor value into a formatted
 * label, shows up to six reward goods and keeps the target so UpdateState can pick which of three
 * child objects to show from its RewardState. Init looks up the child widgets once by name, and
 * each entry point calls it first, so the public methods can be called in any order. Clicking
 * Btn_Get only sends a claim request for the stored target ID. The row's display changes only when
 * UpdateState runs again.
 */
using UnityEngine;


public class Item_JLGlory : MonoBehaviour
{
    bool bInit;
    UILabel labName;
    GameObject objYesRe;
    GameObject objNoRe;
    GameObject btnGet;
    Item_Good[] GoodsList = new Item_Good[6];

    int CurrID;
    KFSeaHonorTarget currInfo;

    /// <summary>
    /// Guarded by bInit, so the child lookups run once per instance; the goods slots must exist as
    /// Item_Goods1 to Item_Goods6.
    /// </summary>
    void Init()
    {
        if (bInit) return;
        bInit = true;
        
        labName = transform.FindChild("Lab_Name").GetComponent<UILabel>();

        objYesRe = transform.FindChild("YesReward").gameObject;
        objNoRe = transform.FindChild("Btn_noGet").gameObject;
        btnGet = transform.FindChild("Btn_Get").gameObject;

        for (int i = 0; i < 6; i++)
        {
            GoodsList[i] = transform.FindChild("Item_Goods" + (i + 1).ToString()).GetComponent<Item_Good>();
        }
    }

    public void SetData(KFSeaHonorTarget info)
    {
        Init();

        // A null target hides the row and leaves currInfo and CurrID as they were.
        if (info == null)
        {
            Hide();

            return;
        }

        currInfo = info;

        labName.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532016), info.Honor);

        CurrID = info.ID;

        // Every slot is hidden before refilling, so a target with two goods after one with five
        // passes data only to slots 1 and 2.
        for (int i = 0; i < 6; i++)
        {
            GoodsList[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < info.kfSeaTGoods.Count; i++)
        {
            // Goods after the sixth are skipped.
            if (i < 6)
            {
                GoodsList[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(info.kfSeaTGoods[i].Index), info.kfSeaTGoods[i].Count,false);
            }
        }

        UpdateState();

        gameObject.SetActive(true);
    }

    public void UpdateState()
    {
        Init();
        if (currInfo == null)
            return;
        // An ID of 0 leaves all three objects as they were, and so does any RewardState other than
        // 0, 1 or 2.
        if (currInfo.ID == 0)
            return;
        // Each handled state activates exactly one of objNoRe (0), btnGet (1) or objYesRe (2).
        if (currInfo.RewardState == 0)
        {
            objYesRe.SetActive(false);
            objNoRe.SetActive(true);
            btnGet.SetActive(false);
        }
        else if (currInfo.RewardState == 1)
        {
            objYesRe.SetActive(false);
            objNoRe.SetActive(false);
            btnGet.SetActive(true);
        }
        else if (currInfo.RewardState == 2)
        {
            objYesRe.SetActive(true);
            objNoRe.SetActive(false);
            btnGet.SetActive(false);
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Sends the request and changes no local state; the ID is the one stored by the last non-null
    /// SetData.
    /// </summary>
    public void _OnClick(string name)
    {
        switch (name)
        {
            case "Btn_Get":
                MSGC2S_MSERVERARENA_GETHONORREWARD msg = new MSGC2S_MSERVERARENA_GETHONORREWARD();
                msg.honortargetid = CurrID;
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                break;

        }
    }

}
