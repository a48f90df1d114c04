/*
 * Carries subtype SubMSG2C_MISC_INNERFUND_INFO with curday, buylevel and an int array of days.
 * Dispose copies data into getDay, which GetRewardState and GetCanGetDay read, so Dispose must run
 * first once data is filled.
 */
using System;
using System.Collections.Generic;
public class MSGS2C_MISC_VIPINVEST_STATUS : MSGS2C_MISC
{
	[Member(0)]
	public int curday;

	[Member(1)]
	public int buylevel;

	[Member(2, "data")]
	public int num;

	[Member(3)]
	public int[] data;

	public List<int> getDay = new List<int>();

	public MSGS2C_MISC_VIPINVEST_STATUS() : base((byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_INNERFUND_INFO)
	{
		this.curday = 0;
		this.buylevel = 0;
		this.num = 0;
	}

	/// <summary>
	/// Clears getDay before copying, so a second call leaves no duplicates; a null data leaves the
	/// list empty.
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
	/// Counts the days from curday to maxGetDay inclusive, less one if curday is already in getDay;
	/// maxGetDay 7, curday 3 listed gives 7-3+1-1 = 4, and curday below 1 gives 0.
	/// </summary>
	public int GetCanGetDay(int maxGetDay)
	{
		if (this.curday < 1)
		{
			return 0;
		}
		int num = maxGetDay - this.curday + 1;
		if (this.GetRewardState(this.curday) == 1)
		{
			num--;
		}
		return num;
	}

	/// <summary>
	/// Same rules as the month card check: 0 for curday -1, 3 after curday, 2 for an unlisted
	/// curday, 1 if listed, otherwise 4.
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
