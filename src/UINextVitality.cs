/*
 * Shows up to five reward slots for the next vitality stage, plus two tip labels. Show activates
 * the panel, hides every slot, fills slots from the stage list and then sets the tips from a
 * second stage lookup.
 */
using UnityEngine;
using System.Collections.Generic;

public class UINextVitality : MonoBehaviour
{
    const int MAX_NUM = 5;
    bool bInit = false;
    Item_NextVitality[] rewards = new Item_NextVitality[MAX_NUM];
    UILabel labTip1;
    UILabel labTip2;

    void Init()
    {
        if (bInit)
        {
            return;
        }

        bInit = true;

        labTip1 = transform.FindChild("labTip1").GetComponent<UILabel>();
        labTip2 = transform.FindChild("labTip2").GetComponent<UILabel>();

        for (int i = 0; i < MAX_NUM; i++)
        {
            rewards[i] = transform.FindChild("Reward" + (i + 1).ToString()).GetComponent<Item_NextVitality>(); ;
        }
    }

    public void Show()
    {
        Init();
        gameObject.SetActive(true);

        for (int i = 0; i < MAX_NUM; i++)
        {
            rewards[i].Hide();
        }

        LevelVitalityStage data = UnitySingleton<DataManager>.Instance.GetNextVitalityStageByPlevel();
        if (data == null)
        {
            Hide();
            return;
        }

        List<VitalityStageInfo> list = data.stages;
        // A null stage list leaves the panel shown with all slots hidden and the tip labels
        // unchanged.
        if (list == null)
        {
            return;
        }

        for (int i = 0; i < list.Count; i++)
        {
            // Stage Index is 1-based: Index 1 fills rewards[0] and Index 5 fills rewards[4], while
            // indexes outside 1..5 are skipped.
            int temp = list[i].Index - 1;
            if (temp >= 0 && temp < MAX_NUM)
            {
                rewards[temp].SetData(list[i]);
            }
        }
        LevelVitalityStage nexData = UnitySingleton<DataManager>.Instance.GetVitalityStageByPlevel();
        // bMax equal to 1 selects the fixed strings 530048 and 530050; otherwise max is formatted
        // into 530047.
        labTip1.text = nexData.bMax != 1 ? string.Format(UnitySingleton<DataManager>.Instance.GetString(530047), Helper.SupremeLvDaiLv((uint)nexData.max)) : UnitySingleton<DataManager>.Instance.GetString(530048);
        labTip2.text = nexData.bMax != 1 ? UnitySingleton<DataManager>.Instance.GetString(530049) : UnitySingleton<DataManager>.Instance.GetString(530050);

    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
