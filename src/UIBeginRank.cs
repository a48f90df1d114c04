/*
 * Shows a ranking list for one party activity using seven pooled Item_BeginRank rows recycled by
 * UIMyWrapContent. SetData copies the static msg rows into showList, sets the wrap range, fills
 * the visible rows, resets the scroll position and fills the labels chosen by msg.nInfoID.
 * OnInitializeItem refills a row as it is recycled during scrolling. Hide clears msg, so SetData
 * does nothing until msg is assigned again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class UIBeginRank : MonoBehaviour
{
    public static MSGS2C_BEGINACT_RANKINFO msg = new MSGS2C_BEGINACT_RANKINFO();
    bool bInit = false;
    GameObject lab_des1;
    GameObject lab_des2;
    UILabel lab_des3;
    UILabel lab_Name;
    UILabel lab_MyRank;
    UIMyWrapContent uiWrap;
    SpringPanel springP;
    UIScrollView uiScrollViewSe;
    UIPanel panelSe;
    /// <summary>
    /// Fixed pool of seven rows, matched to children Item_Rank1 to Item_Rank7.
    /// </summary>
    Item_BeginRank[] item_BR = new Item_BeginRank[7];
    List<BeginActRankinfo> showList = new List<BeginActRankinfo>();

    private void Init()
    {
        if (bInit)
            return;
        bInit = true;

        lab_des1 = transform.FindChild("_Lab_des1").gameObject;
        lab_des2 = transform.FindChild("_Lab_des2").gameObject;
        lab_des3 = transform.FindChild("Lab_des3").GetComponent<UILabel>();
        lab_Name = transform.FindChild("Lab_Name").GetComponent<UILabel>();
        lab_MyRank = transform.FindChild("Lab_MyRank").GetComponent<UILabel>();

        uiWrap = transform.FindChild("Panel").GetComponent<UIMyWrapContent>();
        springP = transform.FindChild("Panel").GetComponent<SpringPanel>();
        uiScrollViewSe = transform.FindChild("Panel").GetComponent<UIScrollView>();
        panelSe = transform.FindChild("Panel").GetComponent<UIPanel>();

        for (int i = 0; i < 7; i++)
        {
            item_BR[i] = panelSe.transform.FindChild("Item_Rank" + (i + 1)).GetComponent<Item_BeginRank>();
        }

        uiWrap.onInitializeItem = OnInitializeItem;
    }

    /// <summary>
    /// Maps a recycled row to a list entry. realIndex runs from 0 to negative values, so Abs gives
    /// the list index, and the row's own number comes from its name. Example: "Item_Rank3" with
    /// realIndex -5 uses item_BR[2] and showList[5], or hides that row when the list holds 5
    /// entries or fewer.
    /// </summary>
    private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (go.name.StartsWith("Item_Rank"))
        {
            int index = 0;
            int.TryParse(go.name.Replace("Item_Rank", string.Empty), out index);
            int value = Mathf.Abs(realIndex);
            if (value > showList.Count - 1)
                item_BR[index - 1].Hide();
            else
                item_BR[index - 1].SetData(showList[value], msg.nInfoID);
        }
    }
    public void SetData()
    {
        Init();
        if (msg == null)
            return;

        int id = msg.nInfoID;

        showList.Clear();
        for (int i = 0; i < msg.data.Length; i++)
        {
            showList.Add(msg.data[i]);
        }

        // minIndex of 1 - count lets realIndex reach -(count - 1), the last entry; 10 entries give
        // -9.
        uiWrap.minIndex = (1 - showList.Count);

        // With more than seven entries the first seven rows are filled and the rest arrive through
        // OnInitializeItem; otherwise rows past the end are hidden. Rows sit 75 units apart.
        if (showList.Count > 7)
        {
            uiWrap.maxIndex = 0;
            uiWrap.minIndex = (1 - showList.Count);

            for (int i = 0; i < 7; i++)
            {
                item_BR[i].SetData(msg.data[i], msg.nInfoID);
                item_BR[i].transform.localPosition = new Vector3(0f, 0 - i * 75, 0f);
            }
        }
        else
        {
            uiWrap.minIndex = (1 - showList.Count);

            for (int i = 0; i < 7; i++)
            {
                item_BR[i].transform.localPosition = new Vector3(0f, 0 - i * 75, 0f);
                if (i >= showList.Count)
                    item_BR[i].Hide();
                else
                    item_BR[i].SetData(msg.data[i], msg.nInfoID);
            }
        }

        // Stops the spring motion and puts the panel back at its start with zero clip offset, so a
        // new list opens at its first row.
        springP.enabled = false;
        uiScrollViewSe.ResetPosition();
        panelSe.transform.localPosition = new Vector3(0, 138f, 0);
        panelSe.clipOffset = new Vector2(0, 0);

        // A rank of 0 fills the format with text 531113 instead of a number.
        lab_MyRank.text = msg.nRank != 0 ? string.Format(DataManager.Instance.GetString(531117), msg.nRank) : string.Format(DataManager.Instance.GetString(531117), DataManager.Instance.GetString(531113));
        // Ids 1 and 3 to 6 each pick a title and description string; any other id, including 2,
        // leaves both labels empty.
        switch (id)
        {
            case 1:
                {
                    lab_Name.text = string.Format(DataManager.Instance.GetString(531123), DataManager.Instance.GetString(531118));
                    lab_des3.text = DataManager.Instance.GetString(531118);
                }
                break;
            case 3:
                {
                    lab_Name.text = string.Format(DataManager.Instance.GetString(531123), DataManager.Instance.GetString(531119));
                    lab_des3.text = DataManager.Instance.GetString(531119);
                }
                break;
            case 4:
                {
                    lab_Name.text = string.Format(DataManager.Instance.GetString(531123), DataManager.Instance.GetString(531120));
                    lab_des3.text = DataManager.Instance.GetString(531120);
                }
                break;
            case 5:
                {
                    lab_Name.text = string.Format(DataManager.Instance.GetString(531123), DataManager.Instance.GetString(531121));
                    lab_des3.text = DataManager.Instance.GetString(531121);
                }
                break;
            case 6:
                {
                    lab_Name.text = string.Format(DataManager.Instance.GetString(531123), DataManager.Instance.GetString(531122));
                    lab_des3.text = DataManager.Instance.GetString(531122);
                }
                break;
            default:
                {
                    lab_Name.text = string.Empty;
                    lab_des3.text = string.Empty;
                }
                break;
        }

        // A nonzero value in the first entry selects the three-label layout; otherwise two labels
        // are spread to ±170 and the third is cleared.
        int left = msg.data.Length > 0 && msg.data[0].value != 0 ? 3 : 2;
        if (left > 2)
        {
            lab_des1.transform.localPosition = new Vector3(-250, 210, 0);
            lab_des2.transform.localPosition = new Vector3(0, 210, 0);
        }
        else
        {
            lab_des1.transform.localPosition = new Vector3(-170, 210, 0);
            lab_des2.transform.localPosition = new Vector3(170, 210, 0);
            lab_des3.text =string.Empty;
        }

        gameObject.SetActive(true);
    }

    public void Hide()
    {
        msg = null;
        gameObject.SetActive(false);
    }
}
