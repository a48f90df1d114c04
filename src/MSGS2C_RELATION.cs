/// <summary>
/// Relation-system replies keep their sub-type in Param under the S2CMsg.S2C_RELATION category. The
/// friend-info sync passes RelationConst.GET_FRIENDINFO.
/// </summary>
public class MSGS2C_RELATION : MSGLOGIC2C
{
	#region Param Define
	/// <summary>
	/// 关系系统类型
	/// </summary>
	[Member(0)]          public byte Param;	
	#endregion
	#region Construction
    public MSGS2C_RELATION():this(0)
    {
    }
    public MSGS2C_RELATION(byte type) : base((byte)S2CMsg.S2C_RELATION)
	{
        Param = type;
	}
	#endregion	
}
/// <summary>
/// 当 Param = 9 时候，表示这个消息传的是好友的信息
/// </summary>
public class MSGS2C_RELTAION_SYNC : MSGS2C_RELATION
{
    #region Param Define
    [Member(0)]            public uint id;
    [Member(1)]            public uint familyID;
    [Member(2)]            public uint familylevel;
    /// <summary>
    /// This family name is sized by Const.MAX_NAMESIZE, not by the GameConst.ACTORMAXNAME used for
    /// names in the other message classes.
    /// </summary>
    [Member(3, Const.MAX_NAMESIZE, INTERNALTYPE.STRING)]    public string szFamilyName;
    [Member(4)]            public byte szFamilyJob;
    [Member(5)]            public int friendapplyallow;
    #endregion
    #region Construction
    /// <summary>
    /// The constructor is private, so only code inside the class, or reflection, can create an
    /// instance.
    /// </summary>
    private MSGS2C_RELTAION_SYNC():base((byte)RelationConst.GET_FRIENDINFO)
    {
        id = 0;
        familylevel = 0;
    }
	#endregion	
}
