/// <summary>
/// Announces a shape to add under MSGPARAM.BASEMSG_ADD_SHAPE. Fifteen serialized fields cover
/// identity, x/z position and destination, motion, state and region, and end with a byte payload
/// whose length num gives.
/// </summary>
public class MSGS2C_RGNADDSHAPE : MSGS2C_BASEMSG
{
    [Member(0)]
    public int nTargetID;

    [Member(1)]
    public int nTargType;

    [Member(2)]
    public byte ucGMCreate;

    [Member(3)]
    public float pos_x;

    [Member(4)]
    public float pos_z;

    [Member(5)]
    public float des_x;

    [Member(6)]
    public float des_z;

    [Member(7)]
    public float speed;

    [Member(8)]
    public float dir;
    [Member(9)]
    public int nstate;

    [Member(10)]
    public int naction;

    [Member(11)]
    public byte ucBornCreate;

    [Member(12)]
    public int iRegionID;
    [Member(13, "data")]
    public int num;
    [Member(14)]
    public byte[] data;

    /// <summary>
    /// Every field except data is zeroed explicitly; data stays null until it is filled.
    /// </summary>
    public MSGS2C_RGNADDSHAPE() : 
        base(MSGPARAM.BASEMSG_ADD_SHAPE)
    {
        this.nTargetID = 0;
        this.nTargType = 0;
        this.ucGMCreate = 0;
        this.pos_x = 0;
        this.pos_z = 0;
        this.des_x = 0;
        this.des_z = 0;
        this.speed = 0;
        this.dir = 0;
        this.num = 0;
        this.nstate = 0;
        this.naction = 0;
        this.ucBornCreate = 0;
        this.iRegionID = 0;
    }
}
