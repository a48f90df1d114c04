/// <summary>
/// The all-player PK activity window (全民PK活动界面). UIManager rechecks its red dot on level-up and on
/// its timer: the dot is on while the PK main info (MSGS2C_PVP_MAININFO) reports a reward to collect.
/// </summary>
public class UIPVPActive : UIWindow
{
    public static bool HaveRedTip = false;

    public static void CheckRedTip()
    {
        HaveRedTip = UIArena_PVP.canReward;
    }
}
