/// <summary>
/// MSGS2C_MC code 17 holds a script state and BeginElderActiveInfo entries. Code 18 messages are
/// applied to it through UpdateValue, while the other helpers find entries by did and count the
/// ones in state 2.
/// </summary>
public class MSGS2C_MC_SCRIPTUREINFO : MSGS2C_MC
{
	public MSGS2C_MC_SCRIPTUREINFO() : base(17)
	{
		sid = 0;
		skillid = 0;
		sstate = 0;
		num = 0;
	}

	/// <summary>
	/// Counts entries whose dstate is 2 over the whole array rather than num; with dstates 2, 1, 2
	/// it returns 2, and a null array gives 0.
	/// </summary>
	public int GetAGetNum
	{
		get
		{
			int claimedCount = 0;
			if (data != null)
			{
				for (int i = 0; i < data.Length; i++)
				{
					if (data[i].dstate == 2)
					{
						claimedCount++;
					}
				}
				return claimedCount;
			}
			else
			{
				return claimedCount;
			}
		}
	}

	/// <summary>
	/// A did of 0 updates only sstate. Any other did copies dvalue and dstate into every entry with
	/// that did, and nothing changes if data is null or no entry matches.
	/// </summary>
	public void UpdateValue(MSGS2C_MC_SYNCSCRIPTURE msg)
	{
		if (msg.did == 0)
		{
			sstate = msg.sstate;
		}
		else
		{
			if (data != null)
			{
				for (int i = 0; i < data.Length; i++)
				{
					if (data[i].did == msg.did)
					{
						data[i].curvalue = msg.dvalue;
						data[i].dstate = msg.dstate;
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns the first entry with a matching did, or null when none matches or data is null.
	/// </summary>
	public BeginElderActiveInfo GetInfoByID(int id)
	{
		if (data != null)
		{
			for (int i = 0; i < data.Length; i++)
			{
				if (data[i].did == id)
				{
					return data[i];
				}
			}
			return null;
		}
		else
		{
			return null;
		}
	}

	[MemberAttribute(0)]
	public int sid;

	[MemberAttribute(1)]
	public int skillid;

	[MemberAttribute(2)]
	public int sstate;

	[MemberAttribute(3, "data")]
	public int num;

	[MemberAttribute(4)]
	public BeginElderActiveInfo[] data;
}
public class BeginElderActiveInfo
{
	public BeginElderActiveInfo()
	{
	}

	[MemberAttribute(0)]
	public int did;

	[MemberAttribute(1)]
	public int type;

	[MemberAttribute(2)]
	public int curvalue;

	[MemberAttribute(3)]
	public int disvalue;

	[MemberAttribute(4)]
	public int dstate;

	[MemberAttribute(5)]
	public int cointype;

	[MemberAttribute(6)]
	public int coinnum;
}
public class MSGS2C_MC_SYNCSCRIPTURE : MSGS2C_MC
{
	public MSGS2C_MC_SYNCSCRIPTURE() : base(18)
	{
		sid = 0;
		did = 0;
		dvalue = 0;
		sstate = 0;
		dstate = 0;
	}

	[MemberAttribute(1)]
	public int sid;

	[MemberAttribute(2)]
	public int did;

	[MemberAttribute(3)]
	public int dvalue;

	[MemberAttribute(4)]
	public int sstate;

	[MemberAttribute(5)]
	public int dstate;
}
