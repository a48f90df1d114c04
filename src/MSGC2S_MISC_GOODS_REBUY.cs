// 物品回购消息
public class MSGC2S_MISC_GOODS_REBUY : MSGC2S_MISC
{
    /// <summary>
    /// This is the only payload field, and the constructor pairs it with subtype 74 on the
    /// MSGC2S_MISC base.
    /// </summary>
    [Member(0)]
     public uint nGoodID;

    public MSGC2S_MISC_GOODS_REBUY()
         : base(74)
     {
         nGoodID = 0;
     }
 };
