/// <summary>
/// Carries the NEWFVF family ranking: num counts the TradeWarScoreRInfo entries in twsInfo, each a
/// family ID, name and score.
/// </summary>
public class MSGS2C_NEWFVF_FAMILYRANKLIST : MSGS2C_NEWFVF
{
    [Member(0, "twsInfo")]
    public int num;
    [Member(1)]
    public TradeWarScoreRInfo[] twsInfo;

    public MSGS2C_NEWFVF_FAMILYRANKLIST()
        : base((byte)NEWFVFSType.s2c_Notify_FamilyRankList)
    {
        num = 0;
    }
}
public class TradeWarScoreRInfo
{
    [Member(0)]
    public uint familyid;
    [Member(1, 32)]
    public string familyname;
    [Member(2)]
    public int score;

}
