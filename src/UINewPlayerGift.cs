/*
 * Shows the new player's online gift. It fills up to five goods slots from the static server
 * message MsgNPlayerGiftInfo. While UIManager.TimeForNPG is nonzero a countdown label shows; at
 * zero a get button shows. FixedUpdate refreshes the countdown and reveals the button once the
 * timer reads zero. Setting the static bFlash makes the next FixedUpdate redraw from the message.
 * The get click sends the gift ID, and when the message's end is 1 it also closes the window and
 * clears the top-right gift flag.
 */
using UnityEngine;

public class UINewPlayerGift : UIWindow
{
    /// <summary>
    /// Set from outside this class. ClearData nulls it, after which ShowInfo logs and leaves the
    /// slots as they were.
    /// </summary>
    public static MSGS2C_MISC_FIRSTREWARDINFO MsgNPlayerGiftInfo;

    private Item_Good[] Item_list = new Item_Good[5];
    private GameObject btn_Get;
    private UILabel label_Countdown;
    /// <summary>
    /// The first tick comes after 0.7 s; later ticks come every 1 s.
    /// </summary>
    private float oneSeconds = 0.7f;
    private UIGrid giftFrame;

    public static void ClearData()
    {
        MsgNPlayerGiftInfo = null;
    }
    bool binit = false;
    void Init()
    {
        if (binit) { return; }
        binit = true;

        // GiftFrame must have children named Item_Goods0 through Item_Goods4, matching the fixed
        // array of five.
        for (int i = 0; i < 5; i++)
        {
            Item_list[i] = transform.FindChild("GiftFrame/Item_Goods" + i).GetComponent<Item_Good>();
        }
        btn_Get = transform.FindChild("Btn_Get").gameObject;
        label_Countdown = transform.FindChild("Label_Countdown").GetComponent<UILabel>();
        giftFrame = transform.FindChild("GiftFrame").GetComponent<UIGrid>();
    }

    bool bTimeForNPG = false;

    public override void Show()
    {
        Init();
        ShowInfo();
        base.Show();
    }

    /// <summary>
    /// 显示奖励物品
    /// </summary>
    void ShowInfo()
    {
        // The countdown flag and the visibility of the label and button are set before the null
        // check, so they update even without a message.
        bTimeForNPG = UIManager.TimeForNPG == 0 ? false : true;
        label_Countdown.gameObject.SetActive(UIManager.TimeForNPG > 0 ? true : false);
        btn_Get.SetActive(UIManager.TimeForNPG <= 0 ? true : false);
        if (MsgNPlayerGiftInfo == null)
        {
            if (LOG.LogError)
            {
                Debug.LogError("未收到消息");
            }
            return;
        }
        // Reads goodsindex and goodscount by slot, so both arrays need at least five entries. A
        // zero index empties and hides that slot.
        for (int i = 0; i < Item_list.Length; ++i)
        {
            if (MsgNPlayerGiftInfo.goodsindex[i] != 0)
            {
                Item_list[i].gameObject.SetActive(true);
                Item_list[i].SetData(GoodsManager.Instance.GetGoods(MsgNPlayerGiftInfo.goodsindex[i]), MsgNPlayerGiftInfo.goodscount[i], false);
            }
            else
            {
                Item_list[i].ShowEmpty();
                Item_list[i].gameObject.SetActive(false);
            }
        }
        // Enabling the UIGrid makes it lay out the slots that are active now.
        giftFrame.enabled = true;

        if (UIManager.TimeForNPG != 0)
        {
            // The first display adds one to TimeForNPG, while the per-second ticks show the plain
            // value.
            label_Countdown.text = string.Format(DataManager.Instance.GetString(190701), MySingleton<Helper>.Instance.SetLastTimeShow(UIManager.TimeForNPG + 1));
        }
    }

    void FixedUpdate()
    {
        if (bTimeForNPG)
        {
            oneSeconds -= Time.deltaTime;
            // The 0.01 threshold lets a small leftover end the interval. The reset to 1 then paces
            // the ticks at one second.
            if (oneSeconds <= 0.01f)
            {
                oneSeconds = 1;
                if (UIManager.TimeForNPG != 0)
                {
                    label_Countdown.text = string.Format(DataManager.Instance.GetString(190701), MySingleton<Helper>.Instance.SetLastTimeShow(UIManager.TimeForNPG));
                }
                else
                {
                    // Once TimeForNPG reads zero, the ticking stops and the get button appears.
                    // Only a new ShowInfo turns the countdown on again.
                    btn_Get.SetActive(true);
                    bTimeForNPG = false;
                    label_Countdown.gameObject.SetActive(false);
                }
            }
        }

        if (bFlash)
        {
            bFlash = false;
            this.ShowInfo();
        }
    }

    /// <summary>
    /// 刷新
    /// </summary>
    public static bool bFlash = false;

    public void _OnClick(string name)
    {
        switch (name)
        {
            case "Btn_Close":
                this.Hide();
                break;
            case "Btn_Get":
                MSGC2S_MISC_GETFIRSTONLINEREWARD msg = new MSGC2S_MISC_GETFIRSTONLINEREWARD();
                // Sends only for a positive ID. The end check below runs either way.
                if (MsgNPlayerGiftInfo.id > 0)
                {
                    msg.id = MsgNPlayerGiftInfo.id;
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                }
                else
                {
                    Debug.LogError("id<0，消息错误");
                }
                if (MsgNPlayerGiftInfo.end == 1)
                {
                    this.Hide();
                    UITopRight_Btn.bHaveNPGift = false;
                    UnitySingleton<UIManager>.Instance.SetNewPlayerGift();
                }
                break;
        }
    }
}
