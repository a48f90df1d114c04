/*
 * Shows one cumulative-count reward: the needed count, the goods icon and amount, a claimed marker
 * and a can-claim marker. A click shows the goods tip while the count is not reached. Otherwise it
 * tries to claim, and an already-claimed reward gives a tip instead of a request.
 */
using UnityEngine;

public class Item_FReawrd : MonoBehaviour {

    private bool bInit = false;

    private GameObject objEffcet;
    private GameObject objIsGet;
    private UISprite sprGoodIcon;
    private UILabel labCount;
    private UILabel labNum;

    private int curCount = 0;
    private int count = 0;
    private GoodsData gd = null;
    private int isGet = 0;

    void Init()
    {
        if (bInit)
            return;
        bInit = true;

        objEffcet = transform.FindChild("_lab").gameObject;
        objIsGet = transform.FindChild("sprCanGet").gameObject;
        sprGoodIcon = transform.FindChild("sprIcon").GetComponent<UISprite>();
        labCount = transform.FindChild("Lab_Need").GetComponent<UILabel>();
        labNum = transform.FindChild("Lab_num").GetComponent<UILabel>();
    }

    public void SetData(RollServerAward info, int Count)
    {
        Init();

        curCount = info.nCount;
        count = Count;
        isGet = info.ucIsGet;

        labCount.text = info.nCount.ToString();
        // _lab shows once ucIsGet is 1 or more. sprCanGet shows only when the count is reached and
        // the reward is not yet taken. Example: nCount 5, Count 7, ucIsGet 0 shows sprCanGet.
        objEffcet.SetActive(info.ucIsGet >= 1);
        objIsGet.SetActive(Count >= info.nCount && info.ucIsGet < 1);
        labNum.text = info.nGoodsCount.ToString();
        // gd is kept for the tip that OnClick shows.
        gd = UnitySingleton<GoodsManager>.Instance.GetGoods((int)info.nGoodsIndex);
        sprGoodIcon.spriteName = gd.IconName;

        gameObject.SetActive(true);
    }

    public void OnClick()
    {
        // Threshold above the current count means not reached, so the tip is shown. An equal count
        // goes to the claim path.
        if(curCount > count)
        {
            if (gd == null)
            {
                return;
            }
            UnitySingleton<UIManager>.Instance.ShowGoodsTip(gd, GoodsPosType.OtherDefault);
        }
        else
        {
            _SendMsg();
        }
    }

    private void _SendMsg()
    {
        // A claimed reward shows the system tip text 900399, and no request is sent.
        if(isGet >= 1)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(900399));
        }
        else
        {
            MSGC2S_MC_QUEST_FFZ_CUMU_REWARD mSend = new MSGC2S_MC_QUEST_FFZ_CUMU_REWARD();
            // The server is told which reward to grant by its count threshold.
            mSend.nCount = curCount;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(mSend));
        }
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
