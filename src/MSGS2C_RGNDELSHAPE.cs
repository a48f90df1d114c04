/// <summary>
/// Removal counterpart of the add-shape message, identifying the target by id and type under
/// MSGPARAM.BASEMSG_DEL_SHAPE.
/// </summary>
public class MSGS2C_RGNDELSHAPE : MSGS2C_BASEMSG
{	
    [Member(0)]
    public int nTargetID;

    [Member(1)]
    public int nTargType;

    public MSGS2C_RGNDELSHAPE() : 
            base(MSGPARAM.BASEMSG_DEL_SHAPE)
	{
		this.nTargetID = 0;
		this.nTargType = 0;
	}
};
