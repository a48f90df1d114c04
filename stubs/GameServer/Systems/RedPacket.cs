// Stand-in for the game's server: the guild's red packets (REDPACKET, 21/112), answered with MSGS2C_REDPACKET (20/112) as NetManager.OnHongBao reads them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ServerStandIn
{
    /// <summary>A red packet a member sent to the guild (GuildRecord.RedPackets): gems in shares, and who grabbed which.</summary>
    public class RedPacketRecord
    {
        public uint Index { get; set; }
        public uint SenderId { get; set; }
        public string Name { get; set; } = string.Empty;
        public byte Occ { get; set; }
        public byte OccStage { get; set; }
        public string Greeting { get; set; } = string.Empty;
        public int Money { get; set; }
        public int Count { get; set; }
        /// <summary>Unix seconds when it was sent.</summary>
        public uint Time { get; set; }
        public List<RedPacketGrab> Grabs { get; set; } = new List<RedPacketGrab>();
    }

    public class RedPacketGrab
    {
        public uint RoleId { get; set; }
        public string Name { get; set; } = string.Empty;
        public byte Occ { get; set; }
        public byte OccStage { get; set; }
        public int Value { get; set; }
    }

    /// <summary>
    /// A member sends a packet (GETINFO with index 0): its gems are paid, it is kept on the guild and
    /// every member online gets its state and its log line; the sender its gems sent today. Opening a
    /// packet (GET) grabs a share when the role has none and shares are left: the gems left split
    /// evenly over the shares left (the real server's split is not in the client; the last share
    /// takes the rest); then its result, its grabs and its new state. On entering, a member gets the
    /// guild's packets, their log and its gems sent today.
    /// </summary>
    public class RedPacket : GameSystem
    {
        // MSGS2C_REDPACKET_STATE.state as UIHongBao reads it: 1 (HONGBAO_GET_STATE_MONEY_OK) a share
        // the role can grab, shown with its red tip; any other but 0 (gone) and 2 (a system packet to
        // hand out) listed without: grabbed by the role or all grabbed.
        private const byte CanGrab = 1, Opened = 3;

        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_REDPACKET_GETINFO>();
                yield return Of<MSGC2S_REDPACKET_GET>();
            }
        }

        public override void Entered(Client c)
        {
            lock (c.Store.Guilds)
            {
                GuildRecord g = Guild.Of(c);
                if (g == null)
                    return;
                foreach (RedPacketRecord p in g.RedPackets)
                {
                    c.Send(Notice(p));
                    c.Send(State(p, c.Role.CharId));
                }
                SendCount(c, Today(g.Member(c.Role.CharId)));
            }
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            lock (c.Store.Guilds)
            {
                GuildRecord g = Guild.Of(c);
                if (type == 2)
                    Send(c, g, MySerializer.Deserialize<MSGC2S_REDPACKET_GETINFO>(body));
                else if (type == 3)
                    Open(c, g, MySerializer.Deserialize<MSGC2S_REDPACKET_GET>(body).Index);
            }
        }

        private static void Send(Client c, GuildRecord g, MSGC2S_REDPACKET_GETINFO m)
        {
            if (g == null || m.Index != 0 || m.nCount < 1 || m.nMoney < m.nCount || !Wallet.Pay(c, EMoneyList.EML_GEM, (uint)m.nMoney))
            {
                Log.Info(c.Name, "red packet " + m.Index + " of " + m.nMoney + " gems in " + m.nCount + " refused: no guild, a packet not the role's own, too few gems or shares");
                return;
            }
            GuildMember member = Today(g.Member(c.Role.CharId));
            member.RedSent += m.nMoney;
            RedPacketRecord p = new RedPacketRecord
            {
                Index = c.Store.Guilds.SelectMany(o => o.RedPackets).Select(o => o.Index).DefaultIfEmpty(0u).Max() + 1,
                SenderId = c.Role.CharId,
                Name = c.Role.Name,
                Occ = c.Role.Occupation,
                OccStage = c.Role.OccStage,
                Greeting = (m.congratulations ?? string.Empty).TrimEnd('\0'),
                Money = m.nMoney,
                Count = m.nCount,
                Time = Guild.Now(),
            };
            g.RedPackets.Add(p);
            c.Save();
            foreach (Client o in Guild.OnlineMembers(g))
            {
                o.Send(Notice(p));
                o.Send(State(p, o.Role.CharId));
            }
            SendCount(c, member);
            Log.Info(c.Name, "red packet " + p.Index + " from '" + p.Name + "': " + p.Money + " gems in " + p.Count + " shares, '" + p.Greeting + "'; gems left " + c.Role.Gem + ", sent today " + member.RedSent);
        }

        private static void Open(Client c, GuildRecord g, uint index)
        {
            RedPacketRecord p = g == null ? null : g.RedPackets.FirstOrDefault(o => o.Index == index);
            if (p == null)
            {
                Log.Info(c.Name, "red packet " + index + ": not the guild's");
                return;
            }
            if (CanTake(p, c.Role.CharId))
            {
                int left = p.Money - p.Grabs.Sum(o => o.Value), shares = p.Count - p.Grabs.Count;
                int value = shares == 1 ? left : left / shares;
                p.Grabs.Add(new RedPacketGrab { RoleId = c.Role.CharId, Name = c.Role.Name, Occ = c.Role.Occupation, OccStage = c.Role.OccStage, Value = value });
                Wallet.Gain(c, EMoneyList.EML_GEM, (uint)value);
                c.Save();
                MSGS2C_REDPACKET_RESULT result = new MSGS2C_REDPACKET_RESULT();
                result.value = value;
                result.szName = p.Name;
                result.Index = p.Index;
                c.Send(result);
                Log.Info(c.Name, "'" + c.Role.Name + "' grabs " + value + " gems of red packet " + p.Index + " (" + p.Grabs.Count + "/" + p.Count + "), gems now " + c.Role.Gem);
            }
            RedPacketGrab mine = p.Grabs.FirstOrDefault(o => o.RoleId == c.Role.CharId);
            MSGS2C_REDPACKET_RECEIVED info = new MSGS2C_REDPACKET_RECEIVED();
            info.Index = p.Index;
            info.nCount = p.Count;
            info.nMoney = p.Money;
            info.receiveMoney = mine == null ? 0 : mine.Value;
            info.occ = p.Occ;
            info.occstage = p.OccStage;
            info.data = p.Grabs.Select(o => new HongBaoGetInfo { name = o.Name, occ = o.Occ, occstage = o.OccStage, value = o.Value }).ToArray();
            info.num = info.data.Length;
            c.Send(info);
            c.Send(State(p, c.Role.CharId));
        }

        private static bool CanTake(RedPacketRecord p, uint roleId)
        {
            return p.Grabs.Count < p.Count && !p.Grabs.Any(o => o.RoleId == roleId);
        }

        private static MSGS2C_REDPACKET_STATE State(RedPacketRecord p, uint roleId)
        {
            MSGS2C_REDPACKET_STATE s = new MSGS2C_REDPACKET_STATE();
            s.Index = p.Index;
            s.congratulations = p.Greeting;
            s.nMoney = p.Money;
            s.nCount = p.Count;
            s.szName = p.Name;
            s.occ = p.Occ;
            s.occstage = p.OccStage;
            s.state = CanTake(p, roleId) ? CanGrab : Opened;
            return s;
        }

        private static MSGS2C_REDPACKET_NOTICE Notice(RedPacketRecord p)
        {
            MSGS2C_REDPACKET_NOTICE n = new MSGS2C_REDPACKET_NOTICE();
            n.sendtime = p.Time;
            n.szName = p.Name;
            n.congratulations = p.Greeting;
            n.nMoney = p.Money;
            return n;
        }

        /// <summary>The member's gems sent today (MSGS2C_REDPACKET_SENDCOUNT: UIHongBaoSend's used allowance).</summary>
        private static void SendCount(Client c, GuildMember m)
        {
            MSGS2C_REDPACKET_SENDCOUNT count = new MSGS2C_REDPACKET_SENDCOUNT();
            count.nMoney = m.RedSent;
            c.Send(count);
        }

        /// <summary>The member's record, its gems sent started afresh on a new day.</summary>
        private static GuildMember Today(GuildMember m)
        {
            int day = Clock.Day;
            if (m.RedDay != day)
            {
                m.RedDay = day;
                m.RedSent = 0;
            }
            return m;
        }
    }
}
