//王牌家族的累计胜利奖励
public class MSGS2C_NEWFVF_UPDATECONDREWARD : MSGS2C_NEWFVF
{
    /// <summary>
    /// Cumulative win count tied to the reward; it and status both start at 0.
    /// </summary>
    [Member(0)]
    public uint condwincount;
    [Member(1)]
    public byte status;//奖励状态 0无人领取 1已有人领取

    public MSGS2C_NEWFVF_UPDATECONDREWARD()
        : base((byte)NEWFVFSType.s2c_UpdateCondReward)
    {
        condwincount = 0;
        status = 0;
    }
}
