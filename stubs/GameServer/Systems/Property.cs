// Stand-in for the game's server: the character sheet's attributes and free points (UIRoleProperty, UIRolePropertyAdd).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>
    /// The role's attributes (FightShapePropType id -> value) and its free points: sent in the player data
    /// (ECB_BATTLEPROPERTY, ECB_ASSIGNPROPERTY); an assignment (MSGC2S_PROPERTY_ASSIGNPOINT) moves free
    /// points onto attributes, one point one unit, and answers the new free points, the new power (each point
    /// adds its attribute's MathFA of the addtionConfig table, as Helper.GetFightPower counts it) and the
    /// changed values. The knight rank (ECB_KNIGHT, MSGC2S_KNIGHT_ACTIVATION) is kept here too.
    /// </summary>
    public class PropertySystem : GameSystem
    {
        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_PROPERTY_ASSIGNPOINT>();
                yield return Of<MSGC2S_KNIGHT_ACTIVATION>();
            }
        }

        public override IEnumerable<(ECBINARYDATAWITHCLIENT Type, byte[] Data)> Records(RoleRecord role, Tables tables)
        {
            RecordWriter w = new RecordWriter();
            w.Int(role.Props.Count);            // uint values
            foreach (KeyValuePair<int, uint> p in role.Props)
            {
                w.Int(p.Key);
                w.UInt(p.Value);
            }
            w.Int(0);                           // ulong, float and float values
            w.Int(0);
            w.Int(0);
            yield return (ECBINARYDATAWITHCLIENT.ECB_BATTLEPROPERTY, w.ToArray());
            RecordWriter points = new RecordWriter();
            points.UInt(role.PropPoints);
            yield return (ECBINARYDATAWITHCLIENT.ECB_ASSIGNPROPERTY, points.ToArray());
            RecordWriter knight = new RecordWriter();
            knight.UInt(role.KnightId);
            yield return (ECBINARYDATAWITHCLIENT.ECB_KNIGHT, knight.ToArray());
        }

        /// <summary>The knight rank (UIKnight): the next rank of titlelist's Knight rows when the role's power reaches its NeedFwr.</summary>
        void Knight(Client c)
        {
            RoleRecord r = c.Role;
            XElement next = c.Tables.Rows("titlelist", "Knight").FirstOrDefault(e => Tables.Int(e, "KnightID") == r.KnightId + 1);
            if (next == null || r.Power < Tables.Int(next, "NeedFwr"))
            {
                Log.Info(c.Name, "knight rank " + (r.KnightId + 1) + ": " + (next == null ? "none" : "power " + r.Power + " < " + Tables.Int(next, "NeedFwr")));
                return;
            }
            r.KnightId++;
            c.Save();
            Log.Info(c.Name, "knight rank " + r.KnightId);
            c.Send(new MSGS2C_KNIGHT_ACTIVATION { nPlayerID = r.CharId, nKnightID = r.KnightId });
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            if ((param, type) == Of<MSGC2S_KNIGHT_ACTIVATION>())
            {
                Knight(c);
                return;
            }
            MSGC2S_PROPERTY_ASSIGNPOINT req = MySerializer.Deserialize<MSGC2S_PROPERTY_ASSIGNPOINT>(body);
            RoleRecord r = c.Role;
            MsgAddPiointInfo[] adds = req.mInfo ?? new MsgAddPiointInfo[0];
            if (adds.Sum(a => a.nPoint) > r.PropPoints)
            {
                Log.Info(c.Name, "assign points: " + adds.Sum(a => a.nPoint) + " asked, " + r.PropPoints + " free");
                return;
            }
            foreach (MsgAddPiointInfo a in adds)
            {
                uint have;
                r.Props.TryGetValue((int)a.nProp, out have);
                r.Props[(int)a.nProp] = have + a.nPoint;
                r.PropPoints -= a.nPoint;
                XElement info = c.Tables.Rows("addtionConfig", "AddtionInfo").FirstOrDefault(e => Tables.Int(e, "Index") == a.nProp);
                r.Power += info == null ? 0 : (int)(a.nPoint * float.Parse((string)info.Attribute("MathFA") ?? "0", CultureInfo.InvariantCulture));
            }
            c.Save();
            Log.Info(c.Name, "assign points: " + string.Join(", ", adds.Select(a => a.nProp + "+" + a.nPoint)) + ", " + r.PropPoints + " left");
            c.Send(new MSGS2C_PROPERTY_UPDATESURPLUSPOINT { nSurplusPoint = r.PropPoints });
            MSGS2C_TOTALFIGHTPOWER power = (MSGS2C_TOTALFIGHTPOWER)Activator.CreateInstance(typeof(MSGS2C_TOTALFIGHTPOWER), true);
            power.nTotalFightPower = r.Power;
            c.Send(power);
            SendChanged(c, adds.Select(a => (int)a.nProp));
        }

        /// <summary>The 179 properties-changed message with the role's current value of each id.</summary>
        public static void SendChanged(Client c, IEnumerable<int> ids)
        {
            MSGS2C_PROPERTIESCHANGED msg = new MSGS2C_PROPERTIESCHANGED();
            msg.nTargType = (int)ObjectType.NTYPE_PLAYER;
            msg.nTargetID = c.Role.CharId;
            msg.isShow = 1;
            msg.data = ids.Distinct().Select(id => new MSGS2C_PROPERTIESCHANGED.S_Proper { type = id, _value = c.Role.Props.TryGetValue(id, out uint v) ? v : 0 }).ToArray();
            msg.num = msg.data.Length;
            c.Send(msg);
        }
    }
}
