/*
 * Shows the main player's foster level (zjFosterLv). It reads the cost and three property values
 * of the current level and, below maxLv, of the next level from the HuLingList tables. UIMastery
 * opens it with ShowUI. _SendMsg checks the EML_SPCE_GOLD balance against the cost cached by
 * ShowUI before sending MSGC2S_ZHULING_LEVUEUP. Setting the static IsRefreshUI makes FixedUpdate
 * rerun ShowUI.
 */
using UnityEngine;

public class UIZJFoster : MonoBehaviour
{
    private bool bInit = false;

    UILabel labLv;
    UILabel labXh;
    UILabel labPrice;
    UILabel labChp;
    UILabel labCatk;
    UILabel labCdef;

    UILabel labNhp;
    UILabel labNatk;
    UILabel labNdef;
    GameObject objNext;

    HuLingInfos allHLInfos;

    HuLingList HLifno;
    HuLingList nexHLtList;

    /// <summary>
    /// The current level's cost, written by ShowUI and read by _SendMsg.
    /// </summary>
    int needNum = 0;
    

    /// <summary>
    /// auto inint pointer
    /// </summary>
    void Init()
    {
        if (bInit)
        {
            return;
        }

        bInit = true;

        labLv = transform.FindChild("Lab_lv").GetComponent<UILabel>();
        labXh = transform.FindChild("Lab_xh").GetComponent<UILabel>();
        labPrice = transform.FindChild("Lab_price").GetComponent<UILabel>();
        labChp = transform.FindChild("Lab_cHP").GetComponent<UILabel>();
        labCatk = transform.FindChild("Lab_cATK").GetComponent<UILabel>();
        labCdef = transform.FindChild("Lab_cDEF").GetComponent<UILabel>();

        objNext = transform.FindChild("objNext").gameObject;
        labNhp = objNext.transform.FindChild("Lab_nHP").GetComponent<UILabel>();
        labNatk = objNext.transform.FindChild("Lab_nATK").GetComponent<UILabel>();
        labNdef = objNext.transform.FindChild("Lab_nDEF").GetComponent<UILabel>();
    }

    /// <summary>
    /// Set from outside. FixedUpdate clears it and redraws the panel once.
    /// </summary>
    public static bool IsRefreshUI = false;
    public void ShowUI()
    {
        Init();

        
        allHLInfos = UnitySingleton<DataManager>.Instance.zhuanjingConfig.hlInfos;
        int fLv = UnitySingleton<PlayerManager>.Instance.MainPlayer.zjFosterLv;
        HLifno = UnitySingleton<DataManager>.Instance.GetZJHLOneInfoByID(fLv);
		if (HLifno == null)
		{
			// With no entry for the level, the labels keep their old values and the panel is not
			// activated.
			return;
		}

        labLv.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(900267), fLv);
        needNum = HLifno.ndNum;
        labXh.text = needNum.ToString();
        labChp.text = HLifno.GetOneProValueByType(6621).ToString();
        labCatk.text = HLifno.GetOneProValueByType(6622).ToString();
        labCdef.text = HLifno.GetOneProValueByType(6623).ToString();

        // The next-level block is shown only below maxLv. At maxLv its labels are also blanked and
        // nexHLtList is cleared.
        objNext.SetActive(fLv < allHLInfos.maxLv);

        if (fLv < allHLInfos.maxLv)
        {
            nexHLtList = UnitySingleton<DataManager>.Instance.GetZJHLOneInfoByID(fLv + 1);
            labNhp.text = nexHLtList.GetOneProValueByType(6621).ToString();
            labNatk.text = nexHLtList.GetOneProValueByType(6622).ToString();
            labNdef.text = nexHLtList.GetOneProValueByType(6623).ToString();
        }
        else
        {
            nexHLtList = null;
            labNhp.text = string.Empty;
            labNatk.text = string.Empty;
            labNdef.text = string.Empty;
        }

        labPrice.text = Helper.GetNumShowString(GameCurrency.GetCurrency(EMoneyList.EML_SPCE_GOLD), 0);

        gameObject.SetActive(true);
    }

    public void _SendMsg()
    {
        // The cost is cast to uint to compare with the currency balance; a shortfall shows a tip
        // and sends nothing.
        if (GameCurrency.GetCurrency(EMoneyList.EML_SPCE_GOLD) < (uint)needNum)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(900317));
            return;
        }

        MSGC2S_ZHULING_LEVUEUP msg = new MSGC2S_ZHULING_LEVUEUP();
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }


    void FixedUpdate()
    {
        // Polls the static flag each fixed step, so other code can request a redraw without a
        // reference to this panel.
        if (IsRefreshUI)
        {
            IsRefreshUI = false;
            ShowUI();
        }
    }
}
