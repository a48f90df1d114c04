/// <summary>
/// Claim flag of a recharge/spend reward tier (AccumulateInfo.flag): 0 not claimed yet, so claimable once
/// the total reaches the tier; 1 claimed (Item_RecActive shows it as taken).
/// </summary>
public enum UIItemAwardBtn_State
{
	CanGet = 0,
	Done = 1
}
