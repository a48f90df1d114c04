/*
 * Fills one title row from a RoleTitleInfo. The name is colored by quality, then grayed or
 * whitened. A red dot shows if the title is in UITitleSystem.NewTitleList, a lock shows when it is
 * unactivated or expired, and markers show for the main player's used and shown titles.
 */
using UnityEngine;

public class Item_RoleTitle : MonoBehaviour {
    int titleID = 0;

    bool bInit = false;
    void Init() {
        if (bInit) {
            return;
        }
        bInit = true;
        redTip = transform.FindChild("Red_Tip").gameObject;
        labName = transform.FindChild("LabName").GetComponent<UILabel>();

        lockIcon = transform.FindChild("sprIcon").gameObject;
        isUseIcon = transform.FindChild("IsUseIcon").gameObject;
        isShowIcon = transform.FindChild("IsShowIcon").gameObject;
    }

    GameObject redTip;
    UILabel labName;

    GameObject lockIcon;
    GameObject isUseIcon;
    GameObject isShowIcon;

    public void SetData(RoleTitleInfo info) {
        Init();
        gameObject.SetActive(true);

        titleID = info.TitleID;

        // Renames the GameObject per title; for example, TitleID 12 becomes "Item_RTitle_12".
        name = "Item_RTitle_" + titleID;

        redTip.SetActive(false);

        if (UITitleSystem.NewTitleList.Count != 0) {
            for (int i = 0; i < UITitleSystem.NewTitleList.Count; i++) {
                if (UITitleSystem.NewTitleList[i] == titleID) {
                    redTip.SetActive(true);
                    break;
                }
            }
        }


        labName.text = MyColor.GetColor(info.NameIndex, (EMyColor)info.Quality);

        // A UseTime of 0 never expires; any other value is compared with Global.ServerTime divided
        // by 1000.
        bool bTimeOut = info.UseTime != 0 && info.UseTime < Global.ServerTime / 1000;

        if (info.IsActivation != 1 || bTimeOut) {
            labName.text = MyColor.GetColor(labName.text, EMyColor.GRAY);
        }
        else {
            labName.text = MyColor.GetColor(labName.text, EMyColor.White);
        }

        // The lock shows for any unactivated title, and for an activated one only once it has
        // expired.
        if (info.IsActivation != 1) {
            lockIcon.SetActive(true);
        }
        else {
            lockIcon.SetActive(bTimeOut);
        }

        Player player = UnitySingleton<PlayerManager>.Instance.MainPlayer;

        isUseIcon.SetActive(player.UseTitleID == info.TitleID);
        isShowIcon.SetActive(player.ShowTitleID == info.TitleID);
    }
}
