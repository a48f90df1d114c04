// Stand-in for the game's server: the Sky Isle (飞升之地, UIFKSY, the calendar's activity 17): its floors entered as runs of a room and swept.
using System.Collections.Generic;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>
    /// The Sky Isle: the floors of the client's zhuanjing FlySkyMap, each a run of room 4202 (its
    /// RoomConfigure Room row: entries a day challengeNum, counted in day_entercount_room_4202, as
    /// UIFKSY's two free entries). MSGC2S_FUBEN_JOIN (21/131 type 3 {floor}), for the next floor or
    /// one below it, enters the room (<see cref="CopyRoom.Enter"/>); clearing it (the room's result)
    /// on the next floor raises the floors cleared (RoleRecord.SkyFloors, script variable
    /// MiracleIslandMumber) and answers 20/131 type 3. MSGC2S_FUBEN_SAODANG (type 4) sweeps the
    /// highest floor cleared for two Sky Isle keys (goods 200143, UIFKSweep's count) and an entry:
    /// its hbValue of hbGoodID (coupons) and its expValue in experience; 20/131 type 4 {floor}.
    /// </summary>
    public class SkyIsle : GameSystem
    {
        public const int Room = 4202, Keys = 2;
        private const string Key = "sky_isle_key";

        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_FUBEN_JOIN>();
                yield return Of<MSGC2S_FUBEN_SAODANG>();
            }
        }

        public override void Entered(Client c)
        {
            Rewards.ScriptVar(c, "MiracleIslandMumber", c.Role.SkyFloors);
        }

        private static XElement Floor(Client c, int id)
        {
            return c.Tables.Row("zhuanjing", "FlySkyInfo", "id", id);
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            if ((param, type) == Of<MSGC2S_FUBEN_JOIN>())
            {
                int floor = MySerializer.Deserialize<MSGC2S_FUBEN_JOIN>(body).number;
                if (Floor(c, floor) == null || floor > c.Role.SkyFloors + 1 || !CopyRoom.CanEnter(c, Room))
                {
                    Log.Info(c.Name, "Sky Isle floor " + floor + " refused: no such floor, the floors below not cleared or no entry left");
                    return;
                }
                c.Role.SkyRun = floor;
                Log.Info(c.Name, "climbs the Sky Isle's floor " + floor);
                CopyRoom.Enter(c, Room);
                return;
            }
            XElement top = Floor(c, c.Role.SkyFloors);
            if (top == null || !CopyRoom.CanEnter(c, Room) || !Bag.TakeByName(c, Key, Keys))
            {
                Log.Info(c.Name, "Sky Isle sweep refused: no floor cleared, no entry left or too few keys");
                return;
            }
            CopyRoom.Count(c, Room);
            Wallet.Gain(c, EMoneyList.EML_COUPONS, (uint)Tables.Int(top, "hbValue"));
            Quests.AddExp(c, (ulong)Tables.Int(top, "expValue"));
            c.Save();
            c.Send(new MSG_LOGIC2C_FUBEN_SAODANG { number = c.Role.SkyFloors });
            Log.Info(c.Name, "sweeps the Sky Isle's floor " + c.Role.SkyFloors + ": " + Tables.Int(top, "hbValue") + " coupons, " + Tables.Int(top, "expValue") + " experience");
        }

        /// <summary>A clear of the room: the floor climbed, when it was the next one.</summary>
        public static void Cleared(Client c, int room)
        {
            if (room != Room || c.Role.SkyRun != c.Role.SkyFloors + 1)
                return;
            c.Role.SkyFloors = c.Role.SkyRun;
            Rewards.ScriptVar(c, "MiracleIslandMumber", c.Role.SkyFloors);
            c.Send(new MSGS2C_SPEC(3));
            Log.Info(c.Name, "clears the Sky Isle's floor " + c.Role.SkyFloors);
        }
    }
}
