/// <summary>
/// Vitality list entries with consecutive hex values from 0x3e8, so none of them is zero.
/// </summary>
public enum EVitalityList
{
    EVTLLST_GOODSUPGRADE = 0x3e8,
    EVTLLST_GAMECOPY = 0x3e9,
    EVTLLST_PETFEED = 0x3ea
}
