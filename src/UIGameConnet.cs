/*
 * Shows a reconnect prompt with a countdown from 120 in one-second steps, driven from FixedUpdate.
 * Show resets the countdown through ReSetData, which greys out the reconnect button. A few ticks
 * later FixedUpdate enables the button, and when the count reaches zero FixedUpdate calls ReConnet
 * itself. ReConnet clears building, player, trade and guide state, calls
 * NetManager.LS_LoginReConnet and hides the window.
 */
using UnityEngine;

public class UIGameConnet : UIWindow
{
    private bool bTimeGo = false;
    private float useTime = 1f;
    private UILabel labTime;
    private string strBase = string.Empty;
    /// <summary>
    /// Seconds left, as shown in the label; it drops by one for each elapsed second.
    /// </summary>
    private uint AutoConnetTime = 120;

    private bool bInit = false;
    private bool CanClick = false;
    private UILabel Labbtn;
    private UISprite sprConnet;

    private void InitComponent()
    {
        if (bInit)
            return;
        labTime = transform.FindChild("Lab_ReTime").GetComponent<UILabel>();
        strBase = UnitySingleton<DataManager>.Instance.GetString(100459);

        sprConnet = transform.FindChild("Btn_Reconnet/Sprite").GetComponent<UISprite>();
        Labbtn = transform.FindChild("Btn_Reconnet/_Label").GetComponent<UILabel>();
    }

    public override void Show()
    {
        base.Show();

        // In the login or restart scene the prompt is closed right after base.Show.
        if (SceneManager.CurClientSceneType == ClientSceneType.SCENE_LOGIN ||
            SceneManager.CurClientSceneType == ClientSceneType.SCENE_RESTART)
        {
            Hide();
            return;
        }

        UnitySingleton<UIManager>.Instance.ForceEndGuide();

        InitComponent();

        bTimeGo = false;
        ReSetData();
    }

    void ReSetData()
    {
        useTime = 1f;
        AutoConnetTime = 120;
        bTimeGo = true;
        CanClick = false;
        sprConnet.spriteName = "button_26";
        Labbtn.color = Color.gray;
        labTime.text = string.Format(strBase, AutoConnetTime.ToString());
    }

    public override void Hide()
    {
        base.Hide();
    }

    public void ReConnet()
    {
        // Clicks are ignored until FixedUpdate unlocks the button. The automatic call at zero
        // always gets past this check, because the unlock happens at 117.
        if (!CanClick)
        {
            return;
        }

        UnitySingleton<BuildingManager>.Instance.MainBuildingID = 0;
        UnitySingleton<BuildingManager>.Instance.MainBuilding = null;
        UnitySingleton<UIManager>.Instance.UpdateBuildingButton();
        UnitySingleton<UIManager>.Instance.ShowBottomRight_Skill();
        if (PlayerManager.Instance.MainPlayer != null)
        {
            UnitySingleton<PlayerManager>.Instance.MainPlayer.ChangeState((int)RoleState.STATE_IDEL);
        }
        
        UnitySingleton<UIManager>.Instance.UpdateNeedShowBuild();
        UnitySingleton<NetManager>.Instance.LS_LoginReConnet();

        UnitySingleton<DataManager>.Instance.ClearPlayerData();
        UnitySingleton<TradeManager>.Instance.ClearTradeInfo(true);
        UIGuide.bShowGuide = false;

        // Stops the countdown so FixedUpdate cannot call this again.
        bTimeGo = false;
        Hide();
    }

    void FixedUpdate()
    {
        if (bTimeGo)
        {
            // useTime holds the part of the current second that is left. Inside FixedUpdate,
            // Time.deltaTime is the fixed step.
            useTime -= Time.deltaTime;
            if (useTime < 0.01f)
            {
                AutoConnetTime--;
                useTime = 1f;
                labTime.text = string.Format(strBase, AutoConnetTime.ToString());

                // Starting from 120, the first ticks give 119 and 118. At 117 the test passes, so
                // the button unlocks about three seconds after Show.
                if (AutoConnetTime < 118 && !CanClick)
                {
                    CanClick = true;
                    sprConnet.spriteName = "button_25";
                    Labbtn.color = Color.white;
                }

                if (AutoConnetTime <= 0f)
                {
                    ReConnet();
                }
            }
        }

    }



}
