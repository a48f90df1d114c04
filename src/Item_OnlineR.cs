/*
 * Shows one online-time reward slot. SetData fills the goods icon and name from a reward entry,
 * then compares the entry's time threshold with the player's online seconds to decide between the
 * claim button, a countdown or the claimed marker. While counting down, the owning panel calls
 * UpdateTime once per second. GetR asks the server for the reward, and RewradIsGet switches the
 * slot to its claimed look when the confirmed threshold matches this slot's.
 */
using UnityEngine;

public class Item_OnlineR : MonoBehaviour
{
	private Item_Good itemG;

	private UILabel labName;

	private UILabel labState;

	private GameObject objGet;

	private bool bInit;

	private bool needUpdate;

	/// <summary>
	/// Seconds still needed before this slot can be claimed; it is zero or negative once the
	/// threshold has been reached.
	/// </summary>
	private int CanGetTime;

	/// <summary>
	/// The reward's time threshold. It identifies the slot in the claim request and in the
	/// confirmation.
	/// </summary>
	private uint rIndex;

	private GameObject objIsGet;

	private bool canGet;

	private void InitComponent()
	{
		if (!bInit)
		{
			bInit = true;
			itemG = base.transform.FindChild("Item_Goods").GetComponent<Item_Good>();
			labName = base.transform.FindChild("Label_Name").GetComponent<UILabel>();
			labState = base.transform.FindChild("Label_State").GetComponent<UILabel>();
			objIsGet = base.transform.FindChild("objIsGet").gameObject;
			objGet = base.transform.FindChild("btn_Get").gameObject;
		}
	}

	public void GetR()
	{
		// rIndex is unsigned, so this test only rejects zero, meaning SetData has not yet given
		// the slot a threshold.
		if (!canGet || rIndex <= 0)
		{
			return;
		}
		MSGC2S_MISC_GETONLINEREWARD mSGC2S_MISC_GETONLINEREWARD = new MSGC2S_MISC_GETONLINEREWARD();
		mSGC2S_MISC_GETONLINEREWARD.time = rIndex;
		byte[] proto = MySerializer.Serialize(mSGC2S_MISC_GETONLINEREWARD);
		UnitySingleton<NetManager>.Instance.GetGameNet().Send(proto);
	}

	public void UpdateTime()
	{
		if (needUpdate)
		{
			CanGetTime--;
			// When the countdown reaches zero, the slot switches itself to claimable and stops
			// counting, with no call back to the server.
			if (CanGetTime <= 0)
			{
				canGet = true;
				needUpdate = false;
				objGet.SetActive(canGet);
				labState.text = string.Empty;
			}
			else
			{
				labState.text = MySingleton<Helper>.Instance.SetLastTimeShow(CanGetTime);
			}
		}
	}

	public void RewradIsGet(int uTime)
	{
		// Every slot receives each confirmation, and only the one holding the matching threshold
		// reacts.
		if (rIndex != uTime)
		{
			return;
		}
		canGet = false;
		needUpdate = false;
		objGet.SetActive(false);
		labState.text = string.Empty;
		objIsGet.SetActive(true);
	}

	public void SetData(OnlineWelfareReward owInfo, int onlineTime)
	{
		InitComponent();
		rIndex = owInfo.uTime;
		labName.text = string.Empty;
		if (owInfo.nRwdID > 0)
		{
			GoodsData goods = UnitySingleton<GoodsManager>.Instance.GetGoods((int)owInfo.nRwdID);
			if (goods != null)
			{
				labName.text = goods.GetName(false);
				itemG.SetData(goods, owInfo.nRwdCount);
			}
			else
			{
				itemG.ShowEmpty();
			}
		}
		// Example: a threshold of 600 with 450 seconds online gives 150 seconds left. With 700
		// seconds online it gives -100, which is already claimable.
		CanGetTime = (int)owInfo.uTime - onlineTime;
		// The claim button needs both conditions: the time has been reached and the state is 0.
		// State 1 shows the claimed marker instead.
		canGet = CanGetTime <= 0 && owInfo.nState == 0;
		objGet.SetActive(canGet);
		objIsGet.SetActive(owInfo.nState == 1);
		// Reset on every call, because a pooled slot can be reused for a different entry. Only the
		// still-waiting branch turns the countdown back on.
		needUpdate = false;
		if (owInfo.nState == 1)
		{
			labState.text = string.Empty;
		}
		else if (CanGetTime <= 0)
		{
			labState.text = string.Empty;
		}
		else
		{
			needUpdate = true;
			labState.text = MySingleton<Helper>.Instance.SetLastTimeShow(CanGetTime);
		}
	}
}
