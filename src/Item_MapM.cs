/*
 * Map list entry for one monster spawn. SetData fills the name, the level text and the boss or
 * normal icon, and hides the entry when the monster has no table entry or isn't flagged for the
 * map. SetCheck marks the entry whose myindex matches the selected index, and CSMove requests a
 * transfer to the monster and sets UIMap.hideMap.
 */
using UnityEngine;

public class Item_MapM : MonoBehaviour {
    MonsterDistribute monInfo;

    GameObject objNormalMonster;
    GameObject objBoss;
    GameObject objCheck;
    UILabel labName;
    UILabel labLv;

    bool bInit = false;

    /// <summary>
    /// Returns null until SetData has stored a spawn.
    /// </summary>
    public MonsterDistribute GetMDB() {
        return monInfo;
    }

    void InitCompent() {
        if (bInit)
            return;
        bInit = true;

        objNormalMonster = transform.FindChild("sprNor").gameObject;
        objBoss = transform.FindChild("sprBoss").gameObject;
        objCheck = transform.FindChild("Item_Check").gameObject;
        labName = transform.FindChild("Lab_Name").GetComponent<UILabel>();
        labLv = transform.FindChild("Lab_Lv").GetComponent<UILabel>();
    }

    public string GetOrgName() {
        return monInfo.orgname;
    }

    public void Hide() {
        gameObject.SetActive(false);
    }

    public void SetData(MonsterDistribute md,int curCheckIndex) {
        InitCompent();
        gameObject.SetActive(true);
        monInfo = md;
        labName.text = UnitySingleton<DataManager>.Instance.GetString(monInfo.disnameid);

        MonsterBase mb = UnitySingleton<DataManager>.Instance.GetMonster(monInfo.orgname);
        //屏蔽地图上显示的怪物
        if (mb == null || !mb.baseProperty.ShowMapPoint) {
            gameObject.SetActive(false);
            return;
        }

        MonsterMInfo info = UnitySingleton<DataManager>.Instance.GetMonsterMapInfoByName(monInfo.orgname);
        // An MClass of 4 shows the boss sprite; any other value shows the normal one.
        bool bBoss = mb.baseProperty.MClass==4;
        objBoss.SetActive(bBoss);
        objNormalMonster.SetActive(!bBoss);

        // Without map info the label shows the monster's own level and the check mark stays off.
        // With map info it shows the range, so min 20 and max 35 give "LV.20~LV.35".
        if (info == null) {
            labLv.text = string.Empty;
            objCheck.SetActive(false);
            labLv.text = "LV." + mb.baseProperty.Level;
            return;
        }

        labLv.text = "LV." + info.CommandMinLevel + "~LV." + info.CommandMaxLevel;
        SetCheck(curCheckIndex);
    }

    public void CSMove() {
        // Does nothing before SetData has stored a spawn.
        if (monInfo == null)
            return;

        TransferManager.Transfer_Quest(monInfo.orgname,0,1);
        UIMap.hideMap = true;
    }

    public void SetCheck(int mIndex) {
        if (monInfo == null)
            return;
        // Only the entry whose myindex equals mIndex shows the check; all others are hidden.
        objCheck.SetActive(monInfo.myindex == mIndex);
    }
}
