/*
 * Drives one quest button of the cross-server trade-war panel. Show fills the button from a
 * TradeWarPhaseQuest and the matching NPC state, and SendGo asks the server to move to that NPC.
 * Child widgets are looked up once, on the first Show.
 */
using UnityEngine;

public class Item_KFTWQuest : MonoBehaviour
{
	private bool bInit;

	private UILabel labDes;

	private UISlider slider;

	private UISprite bg;

	private GameObject die;

	private int CurrIndex;

	private void Init()
	{
		if (this.bInit)
		{
			return;
		}
		this.bInit = true;
		this.labDes = this.transform.FindChild("LabDes").GetComponent<UILabel>();
		this.slider = this.transform.FindChild("Slider").GetComponent<UISlider>();
		this.bg = this.transform.FindChild("bg2").GetComponent<UISprite>();
		this.die = this.transform.FindChild("die").gameObject;
	}

	public void Show(TradeWarPhaseQuest info)
	{
		this.Init();
		this.CurrIndex = info.ID;
		this.bg.spriteName = info.bgName;
		// A MyKFZAttackFlag of 0 picks the FSlabDes text, and any other value picks the JGlabDes
		// text.
		this.labDes.text = ((UnitySingleton<TradeManager>.Instance.MyKFZAttackFlag == 0u) ? UnitySingleton<DataManager>.Instance.GetString(info.FSlabDes) : UnitySingleton<DataManager>.Instance.GetString(info.JGlabDes));
		TradeLeagueNpcState tradeLeagueNpcState = UnitySingleton<TradeManager>.Instance.GetTradeLeagueNpcState(info.ID);
		// Without an NPC state the item is never activated, so it stays hidden after the caller's
		// Hide.
		if (tradeLeagueNpcState == null)
		{
			return;
		}
		// This is the HP ratio: 300 of 1200 gives 0.25. A max HP of 0 gives 0, which hides the bar
		// and shows the die marker.
		this.slider.value = ((tradeLeagueNpcState.ulMaxHP <= 0uL) ? 0f : (tradeLeagueNpcState.ulHP / (float)tradeLeagueNpcState.ulMaxHP));
		this.slider.gameObject.SetActive(this.slider.value > 0f);
		this.die.SetActive(this.slider.value <= 0f);
		base.gameObject.SetActive(true);
	}

	public void Hide()
	{
		base.gameObject.SetActive(false);
	}

	public void SendGo()
	{
		MSGC2S_LEAGUE_WAR_MOVE_TO_NPC msgc2S_LEAGUE_WAR_MOVE_TO_NPC = new MSGC2S_LEAGUE_WAR_MOVE_TO_NPC();
		// The quest ID kept by Show is sent as the NPC ID. Before any Show it is 0.
		msgc2S_LEAGUE_WAR_MOVE_TO_NPC.nNPCID = (uint)this.CurrIndex;
		UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_LEAGUE_WAR_MOVE_TO_NPC>(msgc2S_LEAGUE_WAR_MOVE_TO_NPC);
	}
}
