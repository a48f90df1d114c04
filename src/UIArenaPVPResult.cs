/*
 * Shows the result of a team PVP arena round: the main player's team on the left, the other team
 * on the right, the reward row and a countdown before leaving the room. Input comes through the
 * static msgInfo, countdownTime and bRefresh fields, which other code writes. FixedUpdate sees
 * bRefresh, clears it and runs SetData inside the update loop. SetData splits players by team,
 * sorts them by damage and fills up to three rows per side. It picks the win or lose visuals
 * through WinResult and sets bStart. From then on FixedUpdate lowers countdownTime once per
 * second; at zero or below it sends the leave-room message and hides the window.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIArenaPVPResult : UIWindow
{
	private bool bInit = false;
	private UILabel labTime;
	private UILabel labWin;
	private UILabel labWin_;
	private GameObject objWin;
	private GameObject objLose;
	private Item_Good[] itemGoods = new Item_Good[3];
	private Item_ArenaPVPResult[] leftPlyaer = new Item_ArenaPVPResult[3];
	private Item_ArenaPVPResult[] rightPlyaer = new Item_ArenaPVPResult[3];
	private List<PVPInfo> leftList = new List<PVPInfo>();
	private List<PVPInfo> rightList = new List<PVPInfo>();
	private int leftHurt;
	private int rightHurt;
	
	private float updatetiem = 1f;
	/// <summary>
	/// These static inputs are shared by every instance of the window and must be written before
	/// bRefresh is raised.
	/// </summary>
	public static int countdownTime;
	public static bool bRefresh = false;
	public static MSGS2C_PVP_RESULT msgInfo;
	/// <summary>
	/// Set only at the end of SetData, so no countdown runs and the room is not left before result
	/// data has been filled in.
	/// </summary>
	bool bStart = false;
	
	/// <summary>
	/// Caches the labels, the win and lose markers, and the three reward and per-side player slots
	/// by child path; the bInit guard makes repeated calls from Show cheap. Child paths count from
	/// 1, so index 0 maps to Item_Goods1, Item_PRecord_L1 and Item_PRecord_R1.
	/// </summary>
	private void Init()
	{
		if (bInit) {
			return;
		}
		bInit = true;
		labTime = transform.FindChild("Function/Lab_Time").GetComponent<UILabel>();
		labWin = transform.FindChild("Function/Lab_Result1").GetComponent<UILabel>();
		labWin_ = transform.FindChild("Function/Lab_Result2").GetComponent<UILabel>();
		objWin = transform.FindChild("Function/_Lab_Win").gameObject;
		objLose = transform.FindChild("Function/_Lab_Lose").gameObject;
		for (int i = 0; i < 3; i++) {
			itemGoods[i] = transform.FindChild("MyRecord/Item_Goods"+(i+1)).GetComponent<Item_Good>();
			leftPlyaer[i] = transform.FindChild("Item_PRecord_L"+(i + 1)).GetComponent<Item_ArenaPVPResult>();
			rightPlyaer[i] = transform.FindChild("Item_PRecord_R"+(i + 1)).GetComponent<Item_ArenaPVPResult>();
		}
	}
	
	public override void Show ()
	{
		Init ();
		base.Show ();
	}
	
	private void SetData()
	{
		// Without a result message nothing is filled and bStart stays false, so the countdown does
		// not start either.
		if (msgInfo == null) {
			return;
		}
		
		// Damage totals are mapped so that left always means the main player's team: team 1 puts
		// totalhurt1 on the left, and any other team value puts totalhurt2 there.
		if (UnitySingleton<PlayerManager>.Instance.MainPlayer.CrystalTeam == 1) {
			leftHurt = msgInfo.totalhurt1;
			rightHurt = msgInfo.totalhurt2;
		}else {
			leftHurt = msgInfo.totalhurt2;
			rightHurt = msgInfo.totalhurt1;
		}
		
		// Lists are cleared first, so a second refresh on the same instance does not add the
		// previous players again.
		leftList.Clear();
		rightList.Clear();
		// Only the first num entries of data are read; entries whose teamid equals the main
		// player's team go left, and every other teamid goes right.
		for (int i = 0; i < msgInfo.num; i++) {
			if(msgInfo.data[i].teamid == UnitySingleton<PlayerManager>.Instance.MainPlayer.CrystalTeam) {
				leftList.Add(msgInfo.data[i]);
			}else {
				rightList.Add(msgInfo.data[i]);
			}
		}
		
		// Both sides are ordered by damage, highest first, before they are placed in slots.
		leftList.Sort(Compare);
		rightList.Sort(Compare);
		
		// Only the first three players on each side get a row, and further entries are skipped;
		// each row receives its own team's total damage along with the player's entry.
		for (int i=0;i<leftList.Count;i++) {
			if (i < leftPlyaer.Length) {
				leftPlyaer[i].SetData(leftList[i],leftHurt);
			}
		}
		for (int i=0;i<rightList.Count;i++) {
			if (i < rightPlyaer.Length) {
				rightPlyaer[i].SetData(rightList[i],rightHurt);
			}
		}
		
		// 我的奖励
		ArenaRewardSet rewardSet = UnitySingleton<DataManager>.Instance.arenaPVPConfig.arenaWeekReward;
		
		// The first reward slot is always filled from goodsIndex1 with the exploit amount; the
		// second and third use gold and exp, and each shows empty when its goods index is 0.
		itemGoods[0].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(rewardSet.goodsIndex1),msgInfo.exploit,false);
		if (rewardSet.goodsIndex2 == 0) {
			itemGoods[1].ShowEmpty();
		}else {
			itemGoods[1].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(rewardSet.goodsIndex2),msgInfo.gold,false);
		}
		if (rewardSet.goodsIndex3 == 0) {
			itemGoods[2].ShowEmpty();
		}else {
			itemGoods[2].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(rewardSet.goodsIndex3),msgInfo.exp,false);
		}
		
		// The remaining seconds are shown followed by a localized suffix looked up by string id.
		labTime.text = countdownTime + UnitySingleton<DataManager>.Instance.GetString(150673);
		
		// WinResult returns the winning team number, so the main player wins when it equals
		// CrystalTeam. For example, WinResult 2 with CrystalTeam 2 shows the win marker, while
		// WinResult 2 with CrystalTeam 1 takes the lose branch.
		if ((WinResult() == 1 && UnitySingleton<PlayerManager>.Instance.MainPlayer.CrystalTeam == 1) 
			|| WinResult()==2 && UnitySingleton<PlayerManager>.Instance.MainPlayer.CrystalTeam == 2) {
			//胜利
			objWin.SetActive(true);
			objLose.SetActive(false);
			labWin.text = UnitySingleton<DataManager>.Instance.GetString(150677);
			labWin_.text = UnitySingleton<DataManager>.Instance.GetString(150704);
		}else {
			//失败
			objWin.SetActive(false);
			objLose.SetActive(true);
			labWin.text = UnitySingleton<DataManager>.Instance.GetString(150704);
			labWin_.text = UnitySingleton<DataManager>.Instance.GetString(150677);
		}
		// On a draw, where WinResult is 0, the lose branch has already run; both labels are then
		// set to the same string.
		if (WinResult() == 0) {
			labWin.text = UnitySingleton<DataManager>.Instance.GetString(150704);
			labWin_.text = UnitySingleton<DataManager>.Instance.GetString(150704);
		}
		
		bStart = true;
	}
	
	/// <summary>
	/// Returns 1 or 2 for the winning team, or 0 for a draw, checked in this order: reaching the
	/// configured kill target (team 1 is tested first), then more kills, then more total damage.
	/// Example: with target 10, kills of 10 and 12 give 1 because team 1's target check comes
	/// first; kills of 7 and 7 with damage of 500 and 300 also give 1.
	/// </summary>
	private int WinResult()
	{
		if (msgInfo.totalkills1 >= UnitySingleton<DataManager>.Instance.arenaPVPConfig.info.target)
		{
			return 1;
		}
		if (msgInfo.totalkills2 >= UnitySingleton<DataManager>.Instance.arenaPVPConfig.info.target) {
			return 2;
		}
		
		if (msgInfo.totalkills1 > msgInfo.totalkills2) {
			return 1;
		}
		if (msgInfo.totalkills1 < msgInfo.totalkills2) {
			return 2;
		}
		if (msgInfo.totalhurt1 > msgInfo.totalhurt2) {
			return 1;
		}
		if (msgInfo.totalhurt2 > msgInfo.totalhurt1) {
			return 2;
		}
		
		return 0;
	}
	
	/// <summary>
	/// Sort comparison that places the entry with more hurt first.
	/// </summary>
	private int Compare(PVPInfo a,PVPInfo b)
	{
		if (a.hurt > b.hurt) {
			return -1;
		}
		return 1;
	}
	
	/// <summary>
	/// Refresh requests are handled here, not where the static fields are written, so the UI
	/// changes happen inside the update loop.
	/// </summary>
	private void FixedUpdate()
	{
		if (bRefresh) {
			bRefresh = false;
			SetData ();
		}
		if (bStart) {
			// Frame time is summed until a full second has passed. Example: with countdownTime 10,
			// the label reads 9 after about one second, and the leave message goes out after about
			// ten.
			updatetiem -= Time.deltaTime;
			if (updatetiem < 0) {
				updatetiem = 1f;
				countdownTime --;
				labTime.text = countdownTime + UnitySingleton<DataManager>.Instance.GetString(150673);
			}
			// This is checked on every frame once bStart is set, so a countdownTime that is
			// already 0 or below leaves the room on the first update.
			if (countdownTime <= 0) {
				UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_LEAVECOPYROOM> ();
				Hide();
			}
		}
	}
}
