/// <summary>
/// msgtype of the brave-tower requests (MSGC2S_NEWARENA_*), CMD.cs MSG_C2LOGIC_NEWARENA_* (Challenge is TBEGIN).
/// </summary>
public enum eNewArenaTowerParam : byte
{
    eNewArenaTowerParam_Begin_Match = 1,
    eNewArenaTowerParam_Query_Info = 2,
    eNewARenaTowerParam_Suffer_Info = 3,
    eNewArenaTowerParam_Query_Record = 4,
    eNewArenaTowerParam_Get_WeekReward = 5,
    eNewArenaTowerParam_Buy_Count = 6,
    eNewArenaTowerParam_Snap_Info = 7,
    eNewArenaTowerParam_Challenge = 8,
    eNewArenaTowerParam_Clear_CD = 9,
    eNewArenaTowerParam_Daily_Reward = 10,
}
