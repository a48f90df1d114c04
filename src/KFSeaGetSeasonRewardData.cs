/// <summary>
/// State of a cross-server season honour reward, as KFSeaHonorTarget.RewardState gives it: 0 not reached,
/// 1 reached and claimable, 2 already claimed.
/// </summary>
public enum KFSeaGetSeasonRewardData
{
	KFSeaGetSeasonRewardState_none = 0,
	KFSeaGetSeasonRewardState_CanHave = 1,
	KFSeaGetSeasonRewardState_HaveGet = 2
}
