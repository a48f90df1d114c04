/// <summary>
/// Constants of the move messages; constants because OnMsgNewMove switches on the byte with no cast.
/// NEWMOVE: byType of the server move messages (MSGS2C_NEWMOVE), the base(...) value of the message each handler
/// reads (CMD.cs MSG_LOGIC2C_SHAPEMOVE 1 ... SWITCHINFO 13), and the object types the move messages name, as ObjectType
/// (NTYPE_PLAYER 100, NTYPE_AI_PLAYER 200, ...).
/// </summary>
public static class DL
{
    public static class NEWMOVE
    {
        public const byte MOVE_LOGIN2CSHAPE_POS = 1;
        public const byte MOVE_STOP2C_SHAPEPOS = 2;
        public const byte MOVE_TELEPORT = 7;
        public const byte MOVE_MOVEDOWN_BLOCKED = 8;
        public const byte MOVE_OBJ_MOVEDOWN_BLOCKED = 12;
        public const byte MOVE_GETLINEINFO = 13;

        public const int LIVE_TYPE_PLAYER = (int)ObjectType.NTYPE_PLAYER;
        public const int LIVE_TYPE_AI_PLAYER = (int)ObjectType.NTYPE_AI_PLAYER;
        public const int LIVE_TYPE_MONSTER = (int)ObjectType.NTYPE_MONSTER;
        public const int LIVE_TYPE_PET = (int)ObjectType.NTYPE_PET;
        public const int LIVE_TYPE_BUILD = (int)ObjectType.NTYPE_BUILD;
    }
}
