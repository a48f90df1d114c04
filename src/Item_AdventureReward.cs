/*
 * Shows one star-tier reward row of an adventure NPC: up to three reward goods, the tier's stars,
 * and one of three states taken from the player's adventure record. GetReward asks the server for
 * this tier, using the id and star level stored by the last SetData.
 */
using UnityEngine;

public class Item_AdventureReward : MonoBehaviour 
{
    bool bInit=false;
    UISprite star;
    GameObject objBtn;
    GameObject objGet;
    GameObject objNo;
    GameObject objRedTip;
    Item_Good[] goods = new Item_Good[3];

    int curID;
    int curStar;

	public Item_AdventureReward()
	{}

    void Init()
    {
        if (bInit)
            return;
        bInit = true;
        star = transform.FindChild("star").GetComponent<UISprite>();
        objBtn = transform.FindChild("btn_Get").gameObject;
        objGet = transform.FindChild("sprIsGet").gameObject;
        objNo = transform.FindChild("btn_No").gameObject;
        objRedTip = transform.FindChild("btn_Get/RedTip").gameObject;
        for (int i = 0; i < 3; i++)
        {
            goods[i] = transform.FindChild("Item_Goods"+(i+1)).GetComponent<Item_Good>();
        }
    }

    public void SetData(int id,NPCStarInfo info)
    {
        Init();
        gameObject.SetActive(true);
        // All state markers start hidden so that exactly one is turned on below, even when the row
        // is reused, unless the record lookup returns null.
        objBtn.SetActive(false);
        objGet.SetActive(false);
        objNo.SetActive(false);
        objRedTip.SetActive(false);
        curID = id;
        curStar = info.level;
        star.width = 35 * info.level;
        // Slots beyond the tier's reward count are blanked, so a tier with two rewards leaves the
        // third slot empty.
        for (int i = 0; i < 3; i++)
        {
            if (i < info.rewardList.Count)
                goods[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(info.rewardList[i].index), info.rewardList[i].count, false);
            else
                goods[i].ShowEmpty(null);
        }
        AdventureInfo server = UnitySingleton<QuestManager>.Instance.GetAdventureInfo(id);
        if (server == null)
            return;
        // Below the tier means not reached. A tier listed in rewardList has a reward waiting, so
        // the claim button and red dot show. Otherwise the tier was reached and its reward already
        // taken.
        if (server.star < info.level)
            objNo.SetActive(true);
        else if (server.rewardList.Contains(info.level))
        {
            objBtn.SetActive(true);
            objRedTip.SetActive(true);
        }
        else
            objGet.SetActive(true);
    }

    public void GetReward()
    {
        MSGC2S_MISC_ADVENTURE_GETREWARD send = new MSGC2S_MISC_ADVENTURE_GETREWARD();
        send.id = curID;
        // The star level is sent as a byte, the same width SerializerAdventure reads for pending
        // reward levels.
        send.star = (byte)curStar;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(send));
    }

    public void ShowTip()
    {
        UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(150793));
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
