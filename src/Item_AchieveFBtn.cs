/*
 * A first-level achievement tab with an expandable list of second-level buttons. SetData names the
 * tab "Item_FirstBtn_<type>" and clones the template sub button as needed, keeping the clones
 * pooled across calls. Each sub button is named "Item_SecondBtn_<type>_<subtype>" and registered
 * with the open UIAchievement window, which parses those names on click. UpdateRed sets the red
 * dots for the tab and each sub button. PlayTweenByType opens or closes this tab's list when any
 * tab is clicked.
 */
using UnityEngine;
using System.Collections.Generic;

public class Item_AchieveFBtn : MonoBehaviour
{

    private bool bInit = false;
    /// <summary>
    /// Caches the child widgets and the UIPlayTween once, and starts the list closed.
    /// </summary>
    private void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        lab_Name = transform.FindChild("Lab_Name").GetComponent<UILabel>();
        bg = transform.FindChild("Tween/bg").GetComponent<UISprite>();
        item_btn = transform.FindChild("Tween/Item_SecondBtn").gameObject;
        objRed = transform.FindChild("Icon_red").gameObject;
        pt = GetComponent<UIPlayTween>();
        bOpen = false;
    }
    private UISprite bg;
    private UILabel lab_Name;
    private GameObject objRed;
    private GameObject item_btn;
    /// <summary>
    /// Returns the name of the first pooled sub button, or an empty string when none exists.
    /// UIAchievement uses it to select a sub category automatically.
    /// </summary>
    public string GetFirstBtnName()
    {
        if (showlist.Count > 0)
        {
            return showlist[0].name;
        }
        return string.Empty;
    }
    private UIPlayTween pt;
    private int myAchieveType = 0;
    private bool bOpen = false;
    private int[] smallType=null;

    private List<GameObject> showlist = new List<GameObject>();
    public void SetData(AchievementList info)
    {
        Init();
        lab_Name.text = UnitySingleton<DataManager>.Instance.GetString(info.StringID);

        
        name = "Item_FirstBtn_" + info.type;
        myAchieveType = info.type;

        int showNum = info.attainList.Count;
        // With zero or one sub category, the tween is disabled. PlayTweenByType checks pt.enabled,
        // so such a tab never expands.
        if (showNum <= 1)
        {
            GetComponent<UIPlayTween>().enabled = false;
        }
        // All pooled buttons are hidden first, and only the first showNum are reactivated below.
        // Buttons left over from a longer earlier list stay hidden.
        for (int i = 0; i < showlist.Count; i++)
        {
            showlist[i].SetActive(false);
        }

        // Rebuilt on every call with one subtype per visible button. UpdateRed loops over it to
        // find each button's red-dot key.
        smallType = new int[showNum];
        for (int i = 0; i < showNum; i++)
        {
            if (i >= showlist.Count)
            {
                GameObject obj = GameObject.Instantiate(item_btn);
                obj.transform.parent = transform.FindChild("Tween").transform;
                obj.transform.localScale = Vector3.one;
                showlist.Add(obj);
            }
            
            if (i < showNum)
            {
                smallType[i] = info.attainList[i].type;
            }

            // Buttons are stacked 48 units apart starting at -20, so i=0 sits at -20, i=1 at -68
            // and i=2 at -116. The background below grows to match: 3 buttons give a height of 5 +
            // 3 * 48 = 149.
            showlist[i].transform.localPosition = new Vector3(0, -20 - i * 48, 0);
            showlist[i].name = "Item_SecondBtn_" + info.type + "_" + info.attainList[i].type;
            showlist[i].transform.FindChild("Lab_Name").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(info.attainList[i].StringID);
            // Registration happens only while the achievement window exists. AddSecondBtn ignores
            // a name it already holds.
            if (UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIAchievement) != null)
            {
                UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIAchievement).GetComponent<UIAchievement>().AddSecondBtn(showlist[i].name, showlist[i].transform);
            }
            showlist[i].SetActive(true);
        }
        UpdateRed();
        bg.height = 5 + showNum * 48;
    }
    /// <summary>
    /// 刷新红点
    /// </summary>
    public void UpdateRed()
    {
        
        // The tab's own dot is queried with subtype 0. Each sub button's dot is queried with its
        // own subtype.
        objRed.SetActive(UnitySingleton<DataManager>.Instance.GetReachRed(myAchieveType, 0));
        if (smallType == null)
        {
            return;
        }
        for (int i = 0; i < smallType.Length; i++)
        {
            showlist[i].transform.FindChild("Icon_red").gameObject.SetActive(UnitySingleton<DataManager>.Instance.GetReachRed(myAchieveType, smallType[i]));
        }
    }

    /// <summary>
    /// If Type is this tab's type, the list toggles, so clicking the same tab twice opens it and
    /// then closes it. Any other type closes this tab's list if it is open.
    /// </summary>
    public void PlayTweenByType(int Type)
    {
        if (pt != null && pt.enabled)
        {
            if (myAchieveType == Type)
            {
                bOpen = !bOpen;
                pt.Play(bOpen);
            }
            else
            {
                if (bOpen)
                {
                    bOpen = false;
                    pt.Play(false);
                }
            }
        }
    }
}
