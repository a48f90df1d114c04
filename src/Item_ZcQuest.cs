/*
 * Renders one row of the cross-server daily target list. SetData fills the level title,
 * description, reward and progress bar from a target definition and the server's progress record,
 * then ShowState picks which claim widget is visible. The record and required value are kept in
 * fields, so ShowState can run again on its own. SendMsg asks the server to claim the reward for
 * the stored target ID.
 */
using UnityEngine;

public class Item_ZcQuest : MonoBehaviour
{
    //bool
    bool bInit = false;
    //gameobject
    UILabel labName;
    UILabel labDes;
    Item_Good endGoods;
    UISlider slider;
    UILabel labSlider;
    GameObject btnGet;
    GameObject yesGet;
    GameObject noGet;
    //other
    KFZCDayTarget Curr;
    int needValue;
    int currQID = 0;
    //func
    void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;

        labName = transform.FindChild("LabName").GetComponent<UILabel>();
        labDes = transform.FindChild("LabDes").GetComponent<UILabel>();
        endGoods = transform.FindChild("rewardGoods").GetComponent<Item_Good>();
        slider = transform.FindChild("Slider").GetComponent<UISlider>();
        labSlider = slider.transform.FindChild("Reduced_value").GetComponent<UILabel>();

        btnGet = transform.FindChild("Btn_Get").gameObject;
        yesGet = transform.FindChild("yetGet").gameObject;
        noGet = transform.FindChild("Btn_NoGet").gameObject;
    }

    public void SetData(KFDayTarget qInfo, KFZCDayTarget msgInfo)
    {
        // A null argument leaves the row unchanged, including any earlier Curr.
        if (qInfo == null || msgInfo == null)
        {
            return;
        }

        Curr = msgInfo;
        currQID = qInfo.ID;

        Init();

        // Levels 1 to 3 each get their own title string; any other level clears the title.
        switch (qInfo.Lv)
        {
            case 1:
                labName.text = UnitySingleton<DataManager>.Instance.GetString(532032);
                break;
            case 2:
                labName.text = UnitySingleton<DataManager>.Instance.GetString(532033);
                break;
            case 3:
                labName.text = UnitySingleton<DataManager>.Instance.GetString(532034);
                break;
            default:
                labName.text = string.Empty;
                break;
        }

        labDes.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(qInfo.needDes), qInfo.NeedValue);
        endGoods.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(qInfo.RewardGoodsID), qInfo.RewardHonor, false);
        needValue = qInfo.NeedValue;

        labSlider.text = msgInfo.curvalue + "/" + qInfo.NeedValue;
        // The float cast avoids integer division: curvalue 3 with NeedValue 5 gives 0.6 rather
        // than 0.
        slider.value = msgInfo.curvalue / (float)qInfo.NeedValue;

        ShowState();
    }

    public void ShowState()
    {
        Init();

        if(Curr == null)
        {
            return;
        }

        // isget 0 means not claimed: 4 of 5 shows noGet and 5 of 5 shows btnGet. Any non-zero
        // isget shows only the claimed marker.
        if (Curr.isget == 0)
        {
            yesGet.SetActive(false);
            btnGet.SetActive(Curr.curvalue >= needValue);
            noGet.SetActive(Curr.curvalue < needValue);
        }
        else
        {
            yesGet.SetActive(true);
            btnGet.SetActive(false);
            noGet.SetActive(false);
        }
    }

    public void SendMsg()
    {
        MSGC2S_MSERVERARENA_DAYTARGET_REWARD msg = new MSGC2S_MSERVERARENA_DAYTARGET_REWARD();
        msg.targetid = currQID;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
