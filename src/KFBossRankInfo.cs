/*
 * Static store for the cross-server rank message and the boss-kill buff message. UIKFBoss reads it
 * for its unlock checks, and UIKFBoss.Hide calls ClearData to empty it.
 */
using UnityEngine;
using System.Collections.Generic;

public class KFBossRankInfo
{
    public static MSGS2C_MSERVERISLAND_RANKLIST evilMSG;

    /// <summary>
    /// UIKFBoss compares this against DataManager.GetEvilMaplevel to lock or unlock tab 6.
    /// </summary>
    public static int WordLevel;

    /// <summary>
    /// boss击杀boss加成信息
    /// </summary>
    public static MSGS2C_MSERVERISLAND_EXPBUFF buffAddMSG;

    public static void ClearData()
    {
        evilMSG = null;
        buffAddMSG = null;
    }

    public static List<KFEvilRankInfo> GetShowList()
    {
        // A new list is built on each call, so callers may change it without touching the stored
        // message.
        List<KFEvilRankInfo> list = new List<KFEvilRankInfo>();
        // With no message or no data array, the list comes back empty rather than null.
        if (evilMSG == null || evilMSG.data == null)
        {
            return list;
        }

        for (int i = 0; i < evilMSG.data.Length; i++)
        {
            list.Add(evilMSG.data[i]);
        }

        return list;
    }

    public static int GetServerID()
    {
        // The data array is checked as well, so a message without data gives 0 even if
        // selfserverid is set.
        if (evilMSG == null || evilMSG.data == null)
        {
            return 0;
        }

        return evilMSG.selfserverid;
    }
}
