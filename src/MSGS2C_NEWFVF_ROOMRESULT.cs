/// <summary>
/// Carries the NEWFVF room result: city master, occupying family, and score and kill lists whose
/// attributes give 3 instead of a count field; the constructor zeroes only the two IDs.
/// </summary>
public class MSGS2C_NEWFVF_ROOMRESULT : MSGS2C_NEWFVF
{
    [Member(0)]
    public uint nCityMasterRoleID;
    [Member(1, 32)]
    public string szCityMasterRoleName;

    [Member(2)]
    public uint nOccupyFamilyID;
    [Member(3, 32)]
    public string szOccupyFamilyName;
    [Member(4, 3)]
    public TradeWarScoreRInfo[] stScoreList;
    [Member(5, 3)]
    public TradeWarKillRInfo[] stKillList;

    public MSGS2C_NEWFVF_ROOMRESULT()
        : base((byte)NEWFVFSType.s2c_Notify_Result)
    {
        nCityMasterRoleID = 0;
        nOccupyFamilyID = 0;
    }
}
