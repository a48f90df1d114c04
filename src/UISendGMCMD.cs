/*
 * Builds friend-add test data. Each helper serializes an MSGS2C_NRELATION_ADD of type 1, holding
 * FriendInfo.CreateTest data, into a CmdInfo and passes it to NetManager.AddOneSocail.
 */
using System;

using UnityEngine;

public class UISendGMCMD : MonoBehaviour
{
	private const uint testid = 10001u;

	private uint count;

	private bool TestAddFriend()
	{
		this.count = 20u;
		// This produces twenty IDs, 10001 to 10020.
		for (int i = 0; i < (int)this.count; i++)
		{
			this.TestAddFriend1(10001u + (uint)i);
		}
		return true;
	}

	private bool ClearAddFriend()
	{
		UnitySingleton<DataManager>.Instance.FriendList.Clear();
		return true;
	}

	private void TestAddFriend1(uint id)
	{
		MSGS2C_NRELATION_ADD msgs2C_NRELATION_ADD = new MSGS2C_NRELATION_ADD();
		msgs2C_NRELATION_ADD.nType = 1;
		msgs2C_NRELATION_ADD.data = FriendInfo.CreateTest(id);
		CmdInfo cmd = new CmdInfo(msgs2C_NRELATION_ADD.byCmd, msgs2C_NRELATION_ADD.Param, MySerializer.Serialize(msgs2C_NRELATION_ADD));
		UnitySingleton<NetManager>.Instance.AddOneSocail(cmd);
	}

	private void TestAddFriend(string str)
	{
		string[] array = str.Split(new char[]
		{
			'_'
		});
		// Expects exactly three underscore-separated parts and uses the third as the ID, so
		// a_b_10005 gives 10005. uint.Parse throws on non-numeric text.
		if (array.Length == 3)
		{
			this.TestAddFriend1(uint.Parse(array[2]));
		}
	}
}
