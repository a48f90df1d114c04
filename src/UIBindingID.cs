/*
 * Drives the account-binding reward panel. Show fills the reward item, draws the bind state and
 * picks between the normal panel and the alternate Google/Facebook panel from
 * BaseData.SDKPlatform. BindState and the player's stored value under KEY decide which button or
 * marker shows. Other code can set the static bRefresh flag so the next FixedUpdate redraws the
 * state. Init must run before any widget field is used, and Show does this first.
 */
using UnityEngine;

public class UIBindingID : MonoBehaviour
{
    public const string KEY = "idplaybindstate";

    GameObject btn_GoB = null;
    GameObject btn_GetReword = null;
    GameObject objYLQ = null;
    Item_Good item_Goods = null;

    GameObject objNormal;   //普通bind界面
    GameObject objOther;   //Other

    GameObject objKroGoogle;    //Kro Google
    GameObject objKroFaceBook;  //Kro facebook

    bool bInit = false;

    /// <summary>
    /// Read and cleared in FixedUpdate; setting it anywhere causes one redraw of the bind state.
    /// </summary>
    public static bool bRefresh = false;
    /// <summary>
    /// True only when BindState is non-zero, a main player exists and its stored value for KEY is
    /// still 0, matching the case where _ShowState shows the claim button.
    /// </summary>
    public static bool Red { get { return BindState != 0 && UnitySingleton<PlayerManager>.Instance.MainPlayer != null && UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(KEY) == 0; } }
    public static int BindState = 0;    //0 不可领取 1 关联邮箱--如果领取 已领取 否则 去绑定

    public static void ClearData()
    {
        BindState = 0;
    }

    void Init()
    {
        if (bInit)
        {
            return;
        }
        // The flag is set before the lookups, so Init runs its lookups at most once.
        bInit = true;

        objNormal = transform.FindChild("ObjNormal").gameObject;
        objOther = transform.FindChild("ObjOther").gameObject;

        objKroGoogle = objOther.transform.FindChild("Btn_Google").gameObject;
        objKroFaceBook = objOther.transform.FindChild("Btn_FaceBook").gameObject;

        btn_GoB = objNormal.transform.FindChild("Btn_GoB").gameObject;
        btn_GetReword = objNormal.transform.FindChild("Btn_GetReword").gameObject;
        objYLQ = objNormal.transform.FindChild("objYLQ").gameObject;
        item_Goods = transform.FindChild("Item_Goods").GetComponent<Item_Good>();
    }

    public void Show()
    {
        Init();

        item_Goods.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(OtherSetting.BindRewardIndex), OtherSetting.BindRewardNum, false);
        _ShowState();

        // Platform 2 shows the alternate panel; every other value shows the normal one. The two
        // are never active together.
        objNormal.SetActive(BaseData.SDKPlatform != 2);
        objOther.SetActive(BaseData.SDKPlatform == 2);

        if(BaseData.SDKPlatform == 2)
        {
            objKroFaceBook.SetActive(true);     //默认都是显示facebook  false时 google+ 位置不变  true 要把google挪过去
            // Google keeps x -7. If function 47 is usable, Google shows and Facebook moves to x
            // 193 beside it; otherwise Google hides and Facebook sits at x 93.
            objKroGoogle.transform.localPosition = new Vector3(-7,-30,0);
            bool isShow = DataManager.AppConfig.FunctionCanUse(47);
            objKroGoogle.SetActive(isShow);
            objKroFaceBook.transform.localPosition = isShow ? new Vector3(193, -30, 0) : new Vector3(93, -30, 0);
        }

        gameObject.SetActive(true);
    }

    void _ShowState()
    {
        // All three are hidden first so at most one shows. A BindState other than 0 or 1, or a
        // stored value other than 0 or 1, leaves all three hidden.
        btn_GoB.SetActive(false);
        btn_GetReword.SetActive(false);
        objYLQ.SetActive(false);

        if (BindState == 0)     //未绑定
        {
            btn_GoB.SetActive(true);
        }
        else if (BindState == 1)//已绑定 可领取
        {
            int reState = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(KEY);
            if (reState == 0)
            {
                btn_GetReword.SetActive(true);
            }
            else if (reState == 1)
            {
                objYLQ.SetActive(true);
            }
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void _OnClick(string name)
    {
        switch(name)
        {
            case "Btn_GoB":
                {
                    // The account, role and server ids go to the SDK binding call as one
                    // query-style string, e.g. userID=a&roleID=b&serverID=c.
                    string str = string.Format("userID={0}&roleID={1}&serverID={2}", LoginInfo.Accid, UnitySingleton<PlayerManager>.Instance.MainPlayerID, LoginInfo.CurChoseServerId);
                    SDKManager.sdk.OnBinDing(str);
                }
                break;
            case "Btn_GetReword":
                {
                    // The claim request carries no fields; the panel changes only when BindState,
                    // the stored value or bRefresh are updated elsewhere.
                    MSGC2S_NRELATION_IDPLAY_GETBINDREWARD getReword = new MSGC2S_NRELATION_IDPLAY_GETBINDREWARD();
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(getReword));
                }
                break;
        }
    }

    public void OnGoogleBind()
    {
        // Google and Facebook differ only in the numeric prefix placed before the login key. Both
        // close the welfare window after starting the login.
        SDKManager.sdk.LoginCustom("5_" + Helper.GetLoginKeyKor());
        UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIWelfare);
    }

    public void OnFaceBookBind()
    {
        SDKManager.sdk.LoginCustom("4_" + Helper.GetLoginKeyKor());
        UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIWelfare);
    }


    /// <summary>
    /// Clearing the flag before redrawing means one request causes one redraw.
    /// </summary>
    void FixedUpdate()
    {
        if(bRefresh)
        {
            bRefresh = false;
            _ShowState();
        }
    }
}
