/*
 * Drives one gift button in an intimacy panel: SetData binds a target player, goods id and
 * intimacy bonus, then fills the description and owned-count labels, and SendGift asks the server
 * to spend one of that goods on the player.
 */
using UnityEngine;

public class IntimacyGiftButton : MonoBehaviour {
	private int goodsId = 0;
	private int addValue = 0;
	private uint playerid = 0;

	private UILabel descLab;
	private UILabel countLab;

	private void Init()
	{
		descLab = transform.Find("Lab_Desc").GetComponent<UILabel>();
		countLab = transform.Find("Lab_num").GetComponent<UILabel>();
	}

	public void SetData(uint playerid, int goodsId, int addValue)
	{
		// Init runs on every SetData call, so the two label lookups repeat each time.
		Init();

		this.playerid = playerid;
		this.goodsId = goodsId;
		this.addValue = addValue;
		
		string desc = UnitySingleton<DataManager>.Instance.GetString(UnitySingleton<GoodsManager>.Instance.GetGoods(goodsId).TextName) + "\n+" + addValue;
		descLab.text = desc;
		
		RefreshCount();
	}

	public void SendGift()
	{
		// With none owned, a missing-goods tip is shown and no message is sent.
		if(UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(goodsId) == 0)
		{
			UnitySingleton<UIManager>.Instance.ShowNoGoodTip(goodsId, 0, null);
			return;
		}

		MSGC2S_NRELATION_FLOWER_ADD_INTIMACY msg = new MSGC2S_NRELATION_FLOWER_ADD_INTIMACY();
		msg.nGoodsIndex = goodsId;
		msg.nCount = 1;
		msg.nFriendID = this.playerid;
		
		UnitySingleton<NetManager>.Instance.SendMsg(msg);

		// The static sent counter only rises for gifts whose notify effect id is 0.
		if(UnitySingleton<DataManager>.Instance.Gift(goodsId).notifyEffectID == 0)
		{
			++UIIntimacyGrade.numberSent;
		}
	}

	public void RefreshCount()
	{
		countLab.text = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(goodsId) + "";
	}
}
