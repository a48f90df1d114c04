/// <summary>
/// byType of two base messages: MSG_LOGIC2C_SHAPE_CHANGEMONSTERTYPE and MSG_LOGIC2C_RGN_PLAYSOUND of CMD.cs.
/// </summary>
public enum LOGIC_BASEMSG : byte
{
    _BASEMSG_PLAYSOUND = 8,
    _BASEMSG_CHANGE_MONSTER_TYPE = 18,
}
