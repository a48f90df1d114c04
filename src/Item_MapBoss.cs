/*
 * Shows one boss marker on the map. SetData looks up the boss's display name, level and boss id
 * from DataManager, then SetBossState switches between the killed and alive sprites by comparing
 * the server clock with the boss's end time. Both methods use the child objects that InitComponent
 * caches.
 */
using UnityEngine;

public class Item_MapBoss : MonoBehaviour {

    UILabel labInfo;


    GameObject objIsKill;
    GameObject objAlive;

    bool bInit = false;
    string strMyName;
    int myBossID;

    void InitComponent() {
        // The lookups run only on the first call, so repeated SetData calls reuse the cached
        // children.
        if (bInit)
            return;

        bInit = true;
        labInfo = transform.FindChild("LabInfo").GetComponent<UILabel>();
        objIsKill = transform.FindChild("ObjKilled").gameObject;
        objAlive = transform.FindChild("Sprite").gameObject;
    }

    public void SetData(MonsterDistribute mdb) {
        InitComponent();
        strMyName = mdb.orgname;
        MonsterBase mManager = UnitySingleton<DataManager>.Instance.GetMonster(mdb.orgname);

        // A missing monster entry leaves the label blank; otherwise a name "X" at level 30 gives
        // "X\nLV.30".
        labInfo.text = mManager == null ? string.Empty : UnitySingleton<DataManager>.Instance.GetString(mManager.baseProperty.nDisName) + "\nLV." + mdb.level;
        myBossID = UnitySingleton<DataManager>.Instance.GetMyBossID(mdb.orgname);

        SetBossState();
    }

    public void Hide() {
        gameObject.SetActive(false);
    }

    public void SetBossState() {
        // A boss id of 0 returns before any lookup and leaves the item's active state unchanged.
        if (myBossID == 0)
            return;

        BossServerInfo info = UnitySingleton<ActiveManager>.Instance.GetBossServerData((uint)myBossID);
        // Killed shows while the server time is before endtime; an endtime of 0 or one already
        // passed shows alive, so exactly one of the two is active.
        objIsKill.SetActive(info.endtime > 0 && Global.ServerTimeForSecond < info.endtime);
        objAlive.SetActive(info.endtime == 0 || Global.ServerTimeForSecond >= info.endtime);

        gameObject.SetActive(true);
    }
}
