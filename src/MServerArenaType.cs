/// <summary>
/// msgtype of the cross-server arena messages (MSGS2C_MSERVERARENA), CMD.cs MSG_LOGIC2C_MSERVERARENA_* and
/// MSERVERISLAND_*; s2c_Null is the header-only read.
/// </summary>
public enum MServerArenaType : byte
{
    s2c_Null = 0,
    s2c_honorscore = 1,
    s2c_wininfo = 2,
    s2c_top3 = 3,
    s2c_buycount = 4,
    s2c_matchresult = 5,
    s2c_sufferinfo = 6,
    s2c_fightctrl = 7,
    s2c_roundresult = 8,
    s2c_totalresult = 9,
    s2c_daytargetinfo = 10,
    s2c_dtarget_reward = 11,
    s2c_honortarget_list = 13,
    s2c_gethonorreward = 14,
    s2c_worldtop100_list = 15,
    s2c_worldtop100_reward = 16,
    s2c_endmatch = 17,
    s2c_allseasonstate = 18,
    s2c_begin_match = 19,
    s2c_serverisland_ranklist = 20,
    s2c_serverisland_expbuff = 21,
}
