/*
 * Shows up to three target lines from the misc config. Each line formats a string with the main
 * player's progress, read under the target's Script key, and the target's MaxCount. Show activates
 * the panel and refreshes it. Setting the static bRefresh flag makes the next FixedUpdate call
 * Show once more.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIMagicLeft : MonoBehaviour
{
    private UILabel[] label = new UILabel[3];
    private GameObject[] gou = new GameObject[3];
    private bool bInit;
    public static bool bRefresh;
    private void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        for (int i = 0; i < 3; ++i)
        {
            label[i] = transform.FindChild("Label" + (i + 1)).GetComponent<UILabel>();
            gou[i] = transform.FindChild("gou" + (i + 1)).gameObject;
        }
    }

    public void Show()
    {
        Init();
        gameObject.SetActive(true);
        List<MagicTarget> magicTarget = UnitySingleton<DataManager>.Instance.miscConfig.magicInfo.magicTarget;
        for (int i = 0; i < magicTarget.Count; ++i)
        {
            if (i >= label.Length)
            {
                return;
            }
            int progress = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(magicTarget[i].Script);
            label[i].text = string.Format(UnitySingleton<DataManager>.Instance.GetString(magicTarget[i].StringID), progress, magicTarget[i].MaxCount);
            // Only exact equality marks a target done with green text and a check object. Progress
            // above MaxCount leaves the line unmarked.
            if (progress == magicTarget[i].MaxCount)
            {
                label[i].text = MyColor.GetColor(label[i].text, EMyColor.Green); 
                gou[i].SetActive(true);
            }
            else
            {
                gou[i].SetActive(false); 
            }
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    void FixedUpdate()
    {
        if (bRefresh)
        {
            bRefresh = false;
            Show();
        }
    }
}
