/*
 * A list row for one elder task. It shows the task name, a currency reward laid out just after the
 * name, up to five goods rewards, and a claim state. SetData takes the static task data and the
 * server state, and keeps both so that UpdateData can replay the same call. Init caches the child
 * widgets on first use. The claim button sends the stored elder id and data id to the server.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 长者任务 列表节点
/// </summary>
public class Item_ElderActive : MonoBehaviour {
	
	bool bInit;

    UILabel labName;
    GameObject objYesRe;
    GameObject objNoRe;
    GameObject btnGet;

    UISprite currSp;

    GameObject objTip;

    UILabel labRewardValue;


    /// <summary>
    /// Fixed number of goods slots; Init looks up Item_Goods1 to Item_Goods5.
    /// </summary>
    const int MaxReward = 5;

    Item_Good[] GoodsList = new Item_Good[MaxReward];

    int currElderID;

    int currDataID;

    AeElderDist thisInfo;

    BeginElderActiveInfo thisMsgInfo;
	
	void Init()
	{
		if (bInit)
			return;

		bInit = true;
        labName = transform.FindChild("Lab_Name").GetComponent<UILabel>();
        objYesRe = transform.FindChild("YesGet").gameObject;
        objNoRe = transform.FindChild("NoGet").gameObject;
        btnGet = transform.FindChild("Btn_Get").gameObject;


        currSp= transform.FindChild("RewardIcon").GetComponent<UISprite>();

        objTip = transform.FindChild("_Lab_Tip").gameObject;
        labRewardValue =transform.FindChild("Lab_RewardValue").GetComponent<UILabel>();


        for (int i = 0; i < MaxReward; i++)
		{
            GoodsList[i] = transform.FindChild("Item_Goods" + (i + 1).ToString()).GetComponent<Item_Good>();
		}
	}


    public void SetData(AeElderDist info, BeginElderActiveInfo msgInfo, int EldID)
    {
        Init();
        // A zero EldID is treated as "no task", matching the zero that Hide writes into
        // currElderID.
        if (info == null || msgInfo == null || EldID == 0)
            return;

        thisInfo = info;
        thisMsgInfo = msgInfo;
        // All slots are hidden first so that slots left over from a previous, longer reward list
        // do not stay visible.
        for (int i = 0; i < MaxReward; i++)
        {
            GoodsList[i].gameObject.SetActive(false);
        }
        labName.text = UnitySingleton<DataManager>.Instance.GetString(info.StringID);

        currSp.spriteName = GameCurrency.GetCurrencyIcon(msgInfo.cointype);
        // The icon follows the rendered name width. For example, a 100-pixel name puts the icon at
        // -533 + 100 + 8 = -425.
        currSp.transform.localPosition = new Vector3(-533 + labName.printedSize.x + 8, 38, 0);

        labRewardValue.text = msgInfo.coinnum.ToString();
        // The amount sits 48 units right of the icon, e.g. -377 in that example.
        labRewardValue.transform.localPosition = new Vector3(currSp.transform.localPosition.x + 48, 38, 0);

        List<AeElderDistGoods> rewardList = info.MyWardList;
        for (int i = 0; i < rewardList.Count; i++)
        {
                GoodsList[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(rewardList[i].goodsindex));
        }

        // The tip is placed 83 units right of the last filled reward slot.
        objTip.transform.localPosition = new Vector3(GoodsList[rewardList.Count - 1].transform.localPosition.x + 83, -32, 0);
        

		// dstate 2 shows the claimed mark, 0 shows the not-claimable mark, and 1 shows the claim
		// button; any other value shows none of them.
		objYesRe.SetActive(msgInfo.dstate == 2);
        objNoRe.SetActive(msgInfo.dstate == 0);
        btnGet.SetActive(msgInfo.dstate == 1);

        this.currElderID = EldID;
        this.currDataID = msgInfo.did;
        gameObject.SetActive(true);
    }

    public void UpdateData()
    {
        // After Hide has cleared currElderID this does nothing until SetData is called again.
        if (thisInfo == null || thisMsgInfo == null || currElderID == 0)
            return;
        SetData(thisInfo, thisMsgInfo, currElderID);
    }

    public void Hide()
    {
        currElderID = 0;
		gameObject.SetActive(false);
	}
	
	public void _OnClick(string name)
    {
        switch (name)
        {
            case "Btn_Get":
                // The claim request is identified by the elder id (sid) and the data id (did)
                // stored by SetData.
                MSGC2S_MC_GETSCRIPTUREREWARD msg = new MSGC2S_MC_GETSCRIPTUREREWARD();


                msg.sid = currElderID;
                msg.did = currDataID;
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                break;
        }
    }
}
