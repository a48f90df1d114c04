// Stand-in for the game's server: the PK mode a role fights other roles in, and its PK value.
using System.Collections.Generic;
using System.Linq;

namespace ServerStandIn
{
    /// <summary>
    /// PK mode. UIPKState's choice (MSGC2S_PKDATA_SETPKSTATE, 21/10 type 1: 0 peace,
    /// 3 free, 4 guild, 5 good and evil, EPKState) is kept on the role and answered to it and to the
    /// roles on its map (MSGS2C_PKDATA_SETPKSTATE, 20/11 type 1 → NetManager.OnSetPKState: the PK
    /// icon of UITopLeft and the attack rule of the client, UIManager.PlayerCanAttactByMain). The
    /// player data carries the mode and the PK value (ECB_PKDATA, Player.DeserializePKData). A role
    /// that kills another role gets one PK value (the PKState table's first tier is 1: its name
    /// turns orange), sent to the roles on the map (MSGS2C_PKDATA_SETPKVALUE, 20/11 type 3).
    /// </summary>
    public class Pk : GameSystem
    {
        private static readonly byte[] Modes = { (byte)EPKState.PKSTATE_IDLE, (byte)EPKState.PKSTATE_FREE, (byte)EPKState.PKSTATE_FAMILY, (byte)EPKState.PKSTATE_EVIL };

        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get { yield return Of<MSGC2S_PKDATA_SETPKSTATE>(); }
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            byte mode = MySerializer.Deserialize<MSGC2S_PKDATA_SETPKSTATE>(body).cPKState;
            if (!Modes.Contains(mode))
            {
                Log.Info(c.Name, "PK mode " + mode + ": no such mode");
                return;
            }
            c.Role.PkState = mode;
            c.Save();
            MSGS2C_PKDATA_SETPKSTATE m = new MSGS2C_PKDATA_SETPKSTATE();
            m.nTargetType = (int)ObjectType.NTYPE_PLAYER;
            m.nTargetID = (int)c.Role.CharId;
            m.cPKState = mode;
            foreach (Client o in Move.OnMap(c, true))
                o.Send(m);
            Log.Info(c.Name, "PK mode " + (EPKState)mode);
        }

        public override IEnumerable<(ECBINARYDATAWITHCLIENT Type, byte[] Data)> Records(RoleRecord role, Tables tables)
        {
            yield return (ECBINARYDATAWITHCLIENT.ECB_PKDATA, Record(role));
        }

        /// <summary>Player.DeserializePKData: mode, honour, PK value, red-name period, time and count.</summary>
        public static byte[] Record(RoleRecord role)
        {
            RecordWriter w = new RecordWriter();
            w.Byte(role.PkState);
            w.Int(0);                       // honour: the stand-in keeps none
            w.Int(role.PkValue);
            w.Int(0);
            w.Int(0);
            w.Int(0);
            return w.ToArray();
        }

        /// <summary>A role killed another role: one more PK value, shown to the roles on its map.</summary>
        public static void Killed(Client killer)
        {
            killer.Role.PkValue++;
            killer.Save();
            MSGS2C_PKDATA_SETPKVALUE m = new MSGS2C_PKDATA_SETPKVALUE();
            m.nTargetType = (int)ObjectType.NTYPE_PLAYER;
            m.nTargetID = (int)killer.Role.CharId;
            m.nPKValue = killer.Role.PkValue;
            foreach (Client o in Move.OnMap(killer, true))
                o.Send(m);
            Log.Info(killer.Name, "PK value " + killer.Role.PkValue);
        }
    }
}
