/*
 * Shows one vitality-stage reward icon and acts on clicks according to its claim state. SetData
 * hides the item when the stage has no reward good or GoodsManager cannot find it; otherwise it
 * shows the icon and goal and reads the state from DataManager. A click with state 0 sends a
 * reward request for the stage index with nType 1, a click with state -1 shows the goods tip, and
 * other states do nothing.
 */
using UnityEngine;

public class Item_NextVitality : MonoBehaviour
{
    GoodsData gD;
    int stageIndex;
    /// <summary>
    /// -1 after Hide or before SetData; otherwise the value from GetVitalityStageState, where 0 and
    /// 1 toggle the two marker children.
    /// </summary>
    int state = -1;

    public void Hide()
    {
        state = -1;
        gameObject.SetActive(false);
    }

    void OnClick()
    {
        if (state == -1)
        {
            UnitySingleton<UIManager>.Instance.ShowGoodsTip(gD, GoodsPosType.OtherDefault);
        }
        else if (state == 0)
        {
            MSGC2S_MISC_VITALITYREWARD msg = new MSGC2S_MISC_VITALITYREWARD();
            msg.nScriptIdx = stageIndex;
            msg.nType = 1;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
        }
    }


    public void SetData(VitalityStageInfo vsi)
    {
        state = -1;
        stageIndex = vsi.Index;
        if (vsi.areward.GoodIndex == 0)
        {
            Hide();
            return;
        }

        gD = UnitySingleton<GoodsManager>.Instance.GetGoods(vsi.areward.GoodIndex);
        if (gD == null)
        {
            Hide();
            return;
        }
        gameObject.SetActive(true);

        transform.FindChild("sprIcon").GetComponent<UISprite>().spriteName = gD.IconName;

        state = UnitySingleton<DataManager>.Instance.GetVitalityStageState(vsi.Index);

        transform.FindChild("Lab_Need").GetComponent<UILabel>().text = vsi.Goal.ToString();
        transform.FindChild("_lab").gameObject.SetActive(state == 1);//已领取
        transform.FindChild("sprCanGet").gameObject.SetActive(state == 0);//可以领取

    }
}
