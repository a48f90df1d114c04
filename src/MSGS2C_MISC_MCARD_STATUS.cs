/*
 * Carries subtype SubMSG2C_MISC_MONTH_SKU_INFO with curday and an int array. Dispose copies data
 * into getDay, and GetRewardState searches getDay, so Dispose must run after data is filled.
 */
using System;
using System.Collections.Generic;
public class MSGS2C_MISC_MCARD_STATUS : MSGS2C_MISC
{
	[Member(0)]
	public int curday;

	[Member(1, "data")]
	public int num;

	[Member(2)]
	public int[] data;

	public List<int> getDay = new List<int>();

	public MSGS2C_MISC_MCARD_STATUS() : base((byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_MONTH_SKU_INFO)
	{
		this.curday = 0;
		this.num = 0;
	}

	/// <summary>
	/// Clears getDay first so repeated calls don't duplicate days; a null data leaves the list
	/// empty.
	/// </summary>
	public void Dispose()
	{
		this.getDay.Clear();
		if (this.data != null)
		{
			for (int i = 0; i < this.data.Length; i++)
			{
				this.getDay.Add(this.data[i]);
			}
		}
	}

	/// <summary>
	/// Returns 0 when curday is -1, 3 for later days, 2 for an unlisted curday, 1 for listed days,
	/// else 4; with curday 5, day 7 gives 3 and an unlisted day 3 gives 4.
	/// </summary>
	public int GetRewardState(int day)
	{
		if (this.curday == -1)
		{
			return 0;
		}
		if (this.curday < day)
		{
			return 3;
		}
		if (this.curday == day && !this.getDay.Contains(day))
		{
			return 2;
		}
		return (!this.getDay.Contains(day)) ? 4 : 1;
	}
}
