using UnityEngine;

/// <summary>
/// A row in a party activity reward list. It shows a description, up to five reward goods and a
/// claim state. SetData caches the list id and activity id that _OnClick sends when the claim
/// button is pressed, and a null info simply hides the row.
/// </summary>
public class Item_PartyActive : MonoBehaviour {

	bool bInit;

    UILabel labName;
    GameObject objYesRe;
    GameObject objNoRe;
    GameObject btnGet;

	const int MaxReward = 5;

    Item_Good[] GoodsList = new Item_Good[MaxReward];

	int nListID;

	int activeID;
	
	void Init()
	{
		if (bInit)
			return;

		bInit = true;
        labName= transform.FindChild("Lab_Name").GetComponent<UILabel>();
        objYesRe = transform.FindChild("YesReward").gameObject;
        objNoRe = transform.FindChild("noReward").gameObject;
        btnGet = transform.FindChild("Btn_Get").gameObject;


		for(int i=0;i<MaxReward;i++)
		{
            GoodsList[i] = transform.FindChild("Item_Goods" + (i + 1).ToString()).GetComponent<Item_Good>();
		}
	}


    public void SetData(ApPartyReward info,int ActiveID)
    {
        Init();
        // A null entry hides the row, but the ids stored from any earlier call are left as they
        // were.
        if (info == null)
        {
			Hide();
            return;
        }
		nListID = info.id;

		activeID = ActiveID;

		labName.text = UnitySingleton<DataManager>.Instance.GetString(info.Des);

        for (int i = 0; i < MaxReward; i++)
        {
            GoodsList[i].gameObject.SetActive(false);
        }

        // Rewards beyond MaxReward are skipped, so at most five are shown.
        for (int i = 0; i < info.GetRewardList.Count; i++)
        {
            if (i < MaxReward)
            {
                GoodsList[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(info.GetRewardList[i].Index), info.GetRewardList[i].Count);
            }
        }

		// -1 shows nothing, 0 the not-claimable mark, 1 the claim button, and 2 the claimed mark.
		// Any other value leaves the three objects as they were.
		switch (info.RewardState)
		{
			case -1:
				objYesRe.SetActive(false);
                objNoRe.SetActive(false);
                btnGet.SetActive(false);
				break;
			case 0:
                objYesRe.SetActive(false);
                objNoRe.SetActive(true);
                btnGet.SetActive(false);
				break;
			case 1:
				objYesRe.SetActive(false);
                objNoRe.SetActive(false);
                btnGet.SetActive(true);
				break;
			case 2:
                objYesRe.SetActive(true);
                objNoRe.SetActive(false);
                btnGet.SetActive(false);
				break;
		}

        gameObject.SetActive(true);
    }

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void _OnClick(string name)
	{
		switch (name)
		{
			case "Btn_Get":
                // Both ids must be positive before a claim is sent; otherwise an error is logged
                // and nothing is sent.
                if (nListID <= 0 || activeID <= 0)
                {
					Debug.LogError("领取目标错误，activeID：" + activeID + "、nListID：" + nListID);
					return;
                }
				MSGC2S_BEGINACT_REWARD msg = new MSGC2S_BEGINACT_REWARD();
				msg.nInfoID = activeID;
				msg.nListID = nListID;
				UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
				break;
		}
	}
}
