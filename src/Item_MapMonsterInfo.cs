/*
 * Popup beside a monster on the map. It shows the recommended level and defense plus drop and
 * experience hints, and colors each requirement against the main player's stats. It is then offset
 * so it stays within the map area, and one of four pointer images is shown to match that
 * placement. SetData hides the popup when the monster has no map info.
 */
using UnityEngine;

public class Item_MapMonsterInfo : MonoBehaviour {
    Transform tranInfo;
    UILabel labLv;
    UILabel labDefense;
    UILabel labTip;
    bool bInit = false;

    /// <summary>
    /// The pointer images ObjP1 to ObjP4, one for each left/right and up/down placement.
    /// </summary>
    GameObject[] objPos = new GameObject[4];

    void InitComopnent() {
        if (bInit)
            return;
        bInit = true;
        tranInfo = transform.FindChild("Info");
        labLv = tranInfo.FindChild("Lab_LvLimit").GetComponent<UILabel>();
        labDefense = tranInfo.FindChild("Lab_defense").GetComponent<UILabel>();
        labTip = tranInfo.FindChild("Lab_Tip").GetComponent<UILabel>();

        for(int i =0;i<4;i++) {
            objPos[i] = tranInfo.FindChild("ObjP" + (i+1)).gameObject;
        }
    }

    public void SetData(MonsterDistribute mon, float mapScale, int mapPosX, int mapPosY) {
        InitComopnent();
        MonsterMInfo mInfo = UnitySingleton<DataManager>.Instance.GetMonsterMapInfoByName(mon.orgname);

        if (mInfo == null) {
            gameObject.SetActive(false);
            return;
        }

        labLv.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(500073), mInfo.CommandMinLevel);
        labDefense.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(500074), mInfo.CommandDefense);
        labTip.text = string.Empty;

        string tipText = string.Empty;
        // Each hint line is added only when its count or value is positive, and a newline goes
        // before every line but the first. With only purple drops and experience, the text has two
        // lines and no leading break.
        if (mInfo.BlueCount > 0) {
            tipText += string.Format(UnitySingleton<DataManager>.Instance.GetString(500075), mInfo.EquipStepLv, mInfo.BlueCount);
        }

        if (mInfo.PurpleCount > 0) {
            if (!string.IsNullOrEmpty(tipText))
                tipText += "\n";
            tipText += string.Format(UnitySingleton<DataManager>.Instance.GetString(500076), mInfo.EquipStepLvPurple, mInfo.PurpleCount);
        }

        if (mInfo.SuitCount > 0) {
            if (!string.IsNullOrEmpty(tipText))
                tipText += "\n";
            tipText += string.Format(UnitySingleton<DataManager>.Instance.GetString(500078), mInfo.SuitCount);
        }

        if (mInfo.OneMiniteExp > 0) {
            if (!string.IsNullOrEmpty(tipText))
                tipText += "\n";
            tipText += string.Format(UnitySingleton<DataManager>.Instance.GetString(500077), Helper.GetNumShowString(mInfo.OneMiniteExp,0));
        }

        labTip.text = tipText;

        gameObject.SetActive(true);

        int MyLv = UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel;
        ulong MyDefense = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerFightProperty((uint)EFightingProperty.Property_defence);

        // Green when the player meets the requirement, red otherwise; a level 30 player against a
        // minimum of 35 sees red.
        labLv.color = MyLv >= mInfo.CommandMinLevel ? Color.green : Color.red;
        labDefense.color = MyDefense >= (ulong)mInfo.CommandDefense ? Color.green : Color.red;

        //文字区域超出屏幕范围调正
        Vector3 pos = new Vector3(mon.pos.x,mon.pos.y) / mapScale; 
        
        //位置判断
        bool bIsRight = mapPosX + pos.x > -520;
        bool bIsUp = mapPosY + pos.y < -120;

        //调整右偏移
        if (mapPosX + pos.x > -520) {
            pos = new Vector3(pos.x - 300, pos.y);
        } else {
            pos = new Vector3(pos.x + 20, pos.y);
        }

        //调整上偏移
        if (mapPosY + pos.y < -120) {
            pos = new Vector3(pos.x, pos.y + 210); 
        } else {
            pos = new Vector3(pos.x, pos.y + 14);
        }

        //显示相应的指向图
        objPos[0].SetActive(!bIsRight && !bIsUp);
        objPos[1].SetActive(!bIsRight && bIsUp);
        objPos[2].SetActive(bIsRight && !bIsUp);
        objPos[3].SetActive(bIsRight && bIsUp);

        tranInfo.localPosition = pos;
    }
}
