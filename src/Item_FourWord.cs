/*
 * A collect-and-exchange row. It lists up to five required goods with owned/needed counts,
 * together with the reward they buy, and enables the exchange button only when every requirement
 * is met. SetData recomputes everything from the current inventory and keeps the info, so
 * UpdateData can refresh the row with the same data. SendMsg sends the stored exchange id.
 */
using UnityEngine;

public class Item_FourWord : MonoBehaviour 
{
   const int MaxNeedGoods = 5;

	bool bInit;

	void Init()
	{
		if (bInit)
			return ;

		bInit = true;

		labDes = transform.FindChild("Lab_Name").GetComponent<UILabel>();


		reward = transform.FindChild("NeedList/result/Item_Goods").GetComponent<Item_Good>();
		GoodsGrid = transform.FindChild("NeedList").GetComponent<UIGrid>();
		rewardLabNum = transform.FindChild("NeedList/result/Lab_Num").GetComponent<UILabel>();

        // Slots are NeedList/Need1 to Need5, each holding its own Lab_Num count label.
        for (int i = 0; i < MaxNeedGoods; i++)
        {
            needGoods[i] = transform.FindChild("NeedList/Need" + (i + 1).ToString()).gameObject;
            labNum[i] = needGoods[i].transform.FindChild("Lab_Num").GetComponent<UILabel>();
        }
	}

 
    public void SetData(CollectActiveInfo info)
    {
        Init();
        if (info == null)
            return;
		curInfo = info;
        
		curID = info.nID;

        reward.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(info.nTargetIndex), info.nTargetCount);

        rewardLabNum.text = info.nTargetCount.ToString();

        // Starts true and is ANDed once per used slot. If no slot is used, the exchange stays
        // enabled.
        enough = true;

        for (int i = 0; i < MaxNeedGoods; i++)
        {
			// A goods index of 0 marks an empty requirement, and that slot is hidden.
			if (info.goods[i].nGoodsIndex != 0)
			{
                needGoods[i].SetActive(true);

                needGoods[i].transform.FindChild("Item_Goods").GetComponent<Item_Good>().SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(info.goods[i].nGoodsIndex));

				uint count = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(info.goods[i].nGoodsIndex);

                enough = enough && !(count < info.goods[i].nGoodsNum);

				// Owned count is red when short and green otherwise. For example, 3 owned against
				// 5 needed shows a red "3" followed by "/5".
				string color = count < info.goods[i].nGoodsNum ? MyColor.SetColor(count.ToString(), EMyColor.Red) : MyColor.SetColor(count.ToString(),EMyColor.Green);

                labNum[i].text = color + "/" + info.goods[i].nGoodsNum;
			}
			else
			{
                needGoods[i].SetActive(false);
			}
        }

		// The grid must reposition because slots were just shown or hidden.
		GoodsGrid.repositionNow = true;

        // The button gets a different sprite, and its collider is disabled, whenever any
        // requirement is short, so it cannot be clicked.
        transform.FindChild("Btn_Get/bg").GetComponent<UISprite>().spriteName = !enough ? "button_26" : "button_24";

        (transform.FindChild("Btn_Get").GetComponent<BoxCollider>()).enabled = enough;

        gameObject.SetActive(true);
    }

	/// <summary>
	/// Re-reads owned counts by replaying SetData with the last info.
	/// </summary>
	public void UpdateData()
	{
		SetData(curInfo);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

    public void SendMsg()
    {
		MSGC2S_MC_COLLECT_EXCHANGE msg = new MSGC2S_MC_COLLECT_EXCHANGE();

		msg.nID = curID;

		UnitySingleton<NetManager>.Instance.GetGameNet().Send( MySerializer.Serialize(msg));
    }

	UILabel labDes;
	UISprite btnBG;
    UILabel Label_Name;
    UILabel labCount;
	Item_Good reward;
	UILabel rewardLabNum;

    GameObject[] needGoods = new GameObject[MaxNeedGoods];

    UILabel[] labNum = new UILabel[MaxNeedGoods];

    UIGrid GoodsGrid;

	CollectActiveInfo curInfo;

	int curID;

    string strName;
    bool haveCount;
    bool enough;
}
