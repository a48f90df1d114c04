/*
 * A top-right HUD window that delegates its work to two child panels: a button panel under UITRB
 * and a map panel under UITRM. InitComponent resolves both once and calls their InitUI. Show and
 * Hide pass through to them, and the remaining public methods forward single calls. GetBtnType
 * decides the button layout from the current server scene type.
 */
using UnityEngine;

public class UITopRight : UIWindow
{
    private UITopRight_Btn trBtn;
    private UITopRight_Map trMap;
    private bool bInit;
    private int cur_state = 1;
    private TopRightBtnType btnType = TopRightBtnType.Btn_Function;
    /// <summary>
    /// Runs from either InitUI or Show, whichever comes first; bInit makes the second call do
    /// nothing, so each child's InitUI runs once.
    /// </summary>
    private void InitComponent()
    {
        if (this.bInit)
        {
            return;
        }
        this.bInit = true;
        this.trBtn = base.transform.FindChild("UITRB").GetComponent<UITopRight_Btn>();
        this.trMap = base.transform.FindChild("UITRM").GetComponent<UITopRight_Map>();
        this.trBtn.InitUI();
        this.trMap.InitUI();
    }
    public override void InitUI()
    {
        base.InitUI();
        this.InitComponent();
    }
    public override void Show()
    {
        base.Show();
        this.InitComponent();
        this.ShowServerTypeUI();
    }
    /// <summary>
    /// The child fields stay null until initialization, so the children are only hidden once bInit
    /// is set.
    /// </summary>
    public override void Hide()
    {
        if (this.bInit)
        {
            this.trBtn.Hide();
            this.trMap.Hide();
        }
        base.Hide();
    }
    /// <summary>
    /// This and the forwarding methods below use the child panels directly, so InitUI or Show must
    /// have run first.
    /// </summary>
    public void UpdateThousandMapName(string strMap)
    {
        this.trMap.SetMapName(strMap);
    }
    public void UpdateBloodBtn()
    {
        this.trBtn.UpdateBloodBtnShow();
    }
    public void ShowFunctionBtn(TopRightBtnType type)
    {
        this.trBtn.ShowFunctionBtn(type);
    }
    public void SortFBtn()
    {
        this.trBtn.SortFBtn();
    }
    public void UpdateBeginActiveObj()
    {
        this.trBtn.UpdateBeginActiveObj();
    }
    public void ShowServerTypeUI()
    {
        this.trBtn.Show();
        this.trMap.Show();
    }
    public void SetChargeBtnState()
    {
        this.trBtn.SetChargeBtnState();
    }
    public void SetNewPlayerGift()
    {
        this.trBtn.CanUseNewPlayerGift();
    }
    public void ShowQAState()
    {
        this.trBtn.qaBtn.Show();
    }
    public void HideMinMap()
    {
        this.trMap.Hide();
    }
    public void UpdateBattleRes()
    {
        this.trMap.UpdateBattleRes();
    }
    public void UpdateBattleTank(float posX, float posY, int state)
    {
        this.trMap.UpdateTankPos(posX, posY, state);
    }
    public void UpdateMiniMapData()
    {
        this.trMap.UpdateData();
    }
    /// <summary>
    /// Normal scenes use the general scaling call with -1. Any other layout, including None, goes
    /// through the server-type variant, which receives the type.
    /// </summary>
    public void UpdateTopRightBtnList(bool show)
    {
        this.btnType = UITopRight.GetBtnType();
        if (this.btnType == TopRightBtnType.Btn_Function)
        {
            this.trBtn.TopRightBtnScale(show, -1f);
            return;
        }
        this.trBtn.BtnScaleServerType(show, this.btnType);
    }
    public void SetCloudBuyShow(bool bShow)
    {
        this.trBtn.SetCloudBuyShow(bShow);
    }
    /// <summary>
    /// Checks run in order: PVP and MSERVERARENA scenes give None, the listed room, copy and event
    /// scene types give Btn_Room, and NEWARENA gives Btn_Arena. Every other scene type falls back
    /// to Btn_Function.
    /// </summary>
    public static TopRightBtnType GetBtnType()
    {
        if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_PVP || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVERARENA)
        {
            return TopRightBtnType.None;
        }
        if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_TANKBATTLE || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_NORMALCOPY || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_CRYSTALMARK || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_THOUSANDTOWERS || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_LEADERWAR || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_FVE || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_DEVILLACEY || SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_MAGICPORTAL || SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_LOADBALANCE || SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_TRADEWAR || SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_DIMEN || SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_SPECIALCOPY || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ISLAND || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ANSWER || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_LEAGUE_WAR)
        {
            return TopRightBtnType.Btn_Room;
        }
        if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_NEWARENA)
        {
            return TopRightBtnType.Btn_Arena;
        }
        return TopRightBtnType.Btn_Function;
    }
}
