/// <summary>
/// Setting ids: FACTION_CHANNEL is the guild quick-chat button of UIBottom_new.SetQuickChatShow (1; the team one is 2);
/// GUILD_REFUSE is the hotkey slot of the guild-request toggle, ENUM_SOCIALSET_ID.SOCIALSET_ID_ALLOW_RTRADE.
/// </summary>
public enum SETTING_TYPE
{
    FACTION_CHANNEL = 1,
    GUILD_REFUSE = ENUM_SOCIALSET_ID.SOCIALSET_ID_ALLOW_RTRADE,
}
