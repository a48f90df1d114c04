/// <summary>
/// msgtype of the sit-down messages (MSGS2C_SITDOWN) that SitDownMsg switches on, CMD.cs MSG_LOGIC2C_SITDWON_* and
/// SITDOWN_ACTIVITYEND.
/// </summary>
public enum SitdownChildType : byte
{
    SCT_EXPUPDATE = 1,
    SCT_SITTIMEUPDATE = 2,
    SCT_SITDOWNTODOUBLEAREA = 3,
    SCT_SEASKYGRANDBANQUET = 4,
}
