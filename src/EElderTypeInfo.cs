/// <summary>
/// msgtype of the elder requests (MSGC2S_ELDER), CMD.cs MSG_C2LOGIC_ELDER_POTENLEVELUP and ELDER_EQUIP.
/// </summary>
public enum EElderTypeInfo : byte
{
    Elder_PotenLevelUp = 1,
    Elder_Equip = 2,
}
