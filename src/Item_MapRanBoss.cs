/*
 * Marker for a random boss on the map. SetData looks up the boss name by baseIndex and places the
 * marker at the boss's x and z world coordinates divided by the map scale.
 */
using UnityEngine;

public class Item_MapRanBoss : MonoBehaviour {
    bool bInit = false;
    UILabel labName;
    Transform curPos;

    MyBossInfo curInfo = new MyBossInfo();

    void Init() {
        if (bInit)
            return;
        bInit = true;
        labName = transform.FindChild("LabInfo").GetComponent<UILabel>();
        curPos = transform;
    }

    public void SetData(RandomBossInfo info, float mapSacle) {
        Init();

        gameObject.SetActive(true);

        // A baseIndex of 0 skips the lookup, so curInfo keeps its earlier value; at first that is
        // a new MyBossInfo.
        if(info.baseIndex!=0) {
            curInfo = UnitySingleton<DataManager>.Instance.GetMyBOSSInfo(info.baseIndex);
        }

        if(curInfo == null) {
            return;
        }

        labName.text = UnitySingleton<DataManager>.Instance.GetString(curInfo.NameIndex);
        Vector3 pos = new Vector3();
        pos.x = info.posx;
        pos.y = info.posz;
        pos /= mapSacle;
        // z is set after the division, so the -30 depth is not scaled.
        pos.z = -30;

        curPos.localPosition = pos;
    }

    public void Hide() {
        gameObject.SetActive(false);
    }
}
