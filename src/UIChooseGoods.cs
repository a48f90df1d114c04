/*
 * Offers up to eight goods from which the player picks one. The static Open stores the server's
 * box data and opens the window, and Show builds the eight slots and fills them. The first click
 * on an item moves the tranCK marker onto it, and a second click on the same item calls
 * ShowEquipGoods. OnOK sends the chosen 1-based position, while Hide always sends a position-0
 * message before clearing the static state.
 */
using UnityEngine;

public class UIChooseGoods : UIWindow
{
    private static int nScriptID;
    private static int choosenum;
    private static ChooseGoodsData[] goods;

    public int selectGoodsID;

    private Item_Good[] GoodsList = new Item_Good[8];

    Transform tranCK;
    UILabel labTips;

    bool bInit;
    
    public static void Open(MSGS2C_MISC_OPEN_TREASUREBOX data)
    {
        // With null data the window is not opened, and goods keeps its previous value.
        nScriptID = 0;
        choosenum = 0;
        if (data != null)
        {
            nScriptID = data.nScriptID;
            choosenum = data.choosenum;
            goods = data.data;
            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIChooseGoods);
        }
    }

    void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        // Exactly eight slots exist, so goods beyond the eighth are never shown.
        for (int i = 0; i < 8; ++i)
        {
            GoodsList[i] = transform.FindChild("goods/ItemMyGoods" + (i + 1).ToString()).GetComponent<Item_Good>();
            GoodsList[i].Init(GoodsPosType.OtherDefault, true);
            GoodsList[i].InitEvent(null, OnGoodsItem);
        }
        labTips = transform.FindChild("lab_tips").GetComponent<UILabel>();
        tranCK = transform.FindChild("tranCK");
    }

    public override void Show()
    {
        Init();
        base.Show();
        ShowGoods();
    }

    private void OnGoodsItem(Item_Good good)
    {
        if (good != null)
        {
            int id = good.GetGoodsID();
            if (id > 0)
            {
                // Selection is keyed by goods index, which OnOK later matches against nGoodsIndex.
                if (id != selectGoodsID)
                {
                    selectGoodsID = id;
                    tranCK.gameObject.SetActive(true);
                    tranCK.SetParent( good.transform );
                    tranCK.localPosition = Vector3.zero;
                    tranCK.localScale = Vector3.one;
                    tranCK.localRotation = Quaternion.identity;
                }
                else
                {
                    good.ShowEquipGoods();
                }
            }
        }
    }


    void ShowGoods()
    {
        for (int i = 0; i < GoodsList.Length; ++i)
        {
            // When goods is null the slots keep whatever they last showed.
            if (goods != null)
            {
                if (i < goods.Length)
                {
                    GoodsList[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(goods[i].nGoodsIndex), goods[i].nGoodsNum, false);
                }
                else
                {
                    GoodsList[i].ShowEmpty(null);
                }
            }
        }

        if (goods != null)
        {
            labTips.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(510651), choosenum);
        }
        else
        {
            labTips.text = string.Empty;
        }

        // The marker is hidden on each refresh, but selectGoodsID is only reset in Hide.
        tranCK.gameObject.SetActive(false);
    }

    public void _OnClick(string btn)
    {
        switch (btn)
        {
            case "btnOK":
                OnOK();
                break;

            case "btnClose":
                Hide();
                break;
        }
    }

    public void OnOK()
    {
        int pos = -1;
        if (selectGoodsID > 0)
        {
            // The first match wins. A match at i = 2 gives pos 3.
            for (int i = 0; i < goods.Length; ++i)
            {
                if (goods[i].nGoodsIndex == selectGoodsID)
                {
                    pos = i + 1;
                    break;
                }
            }
        }

        if (pos > 0)
        {
            SendMsg(nScriptID, pos);
            // Hide runs next and sends its own position-0 message while nScriptID is still set,
            // then clears the state.
            Hide();
        }
        else
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(510652));
        }
    }


    private static void SendMsg(int scriptID, int pos)
    {
        MSGC2S_MISC_CHOOSEGOODS msg = new MSGC2S_MISC_CHOOSEGOODS();
        msg.nScriptID = scriptID;

        // num is 1 for a real choice and 0 for a cancel; pos always holds one element.
        if (pos > 0)
        {
            msg.num = 1;
        }
        else
        {
            msg.num = 0;
        }
        msg.pos = new int[] { pos };

        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_MISC_CHOOSEGOODS>(msg);
    }

    public override void Hide()
    {
        SendMsg(nScriptID, 0);
        selectGoodsID = 0;
        nScriptID = 0;
        choosenum = 0;
        goods = null;
        base.Hide();
    }
}
