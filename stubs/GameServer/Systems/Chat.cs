// Stand-in for the game's server: chat (MSGC2S_NEWCHAT, 21/1 type 84), handed on as MSGS2C_NEWCHAT (20/1 type 173).
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>
    /// A chat line goes out as the client's UIChat.OnChat reads it, with the sender's name, id and
    /// level from the role: a world or speaker line to everyone online, a private line to the role
    /// of that name and back to the sender (UISocialNew keys it by the other party), a team line to
    /// the sender's team; a line on another channel (guild, league, cross-server) to the sender alone.
    /// A speaker line goes out only once paid (<see cref="PaySpeaker"/>).
    /// </summary>
    public class Chat : GameSystem
    {
        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get { yield return Of<MSGC2S_NEWCHAT>(); }
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            MSGC2S_NEWCHAT m = MySerializer.Deserialize<MSGC2S_NEWCHAT>(body);
            ECHATTYPE channel = (ECHATTYPE)m.nType;
            if (channel == ECHATTYPE.CHAT_SPEAKER && !PaySpeaker(c))
                return;
            MSGS2C_NEWCHAT line = new MSGS2C_NEWCHAT();
            line.nType = m.nType;
            line.nSenderType = m.nSenderType;
            line.nSenderID = (int)c.Role.CharId;
            line.nSenderCamp = c.Role.Camp;
            line.bVipLevel = (byte)c.Role.Vip;
            line.level = (uint)c.Role.Level;
            line.strSenderName = c.Role.Name;
            line.strTargetName = string.Empty;
            line.num = m.num;
            line.data = m.data;

            List<Client> to = new List<Client> { c };
            if (channel == ECHATTYPE.CHAT_WORLD || channel == ECHATTYPE.CHAT_SPEAKER)
                to.AddRange(Systems.Others(c));
            else if (channel == ECHATTYPE.CHAT_PRIVATE)
            {
                string name = (m.strTargetNam ?? string.Empty).TrimEnd('\0');
                Client target = Systems.Others(c).FirstOrDefault(o => o.Role.Name == name);
                if (target == null)
                {
                    Log.Info(c.Name, "private line to '" + name + "', who is not online: not sent");
                    return;
                }
                line.nTargetID = target.Role.CharId;
                line.strTargetName = target.Role.Name;
                to.Add(target);
            }
            else if (channel == ECHATTYPE.CHAT_TEAM)
                to = Team.Members(c);
            foreach (Client o in to)
                o.Send(line);
            Log.Info(c.Name, "chat " + channel + " from '" + c.Role.Name + "' (" + m.num + " bytes) to " + to.Count + " player(s)");
        }

        /// <summary>
        /// A speaker line takes OtherSetting ChatSpeaker's goods (GoodName) from the bag or, with none, its
        /// NoGoodConfig Price (GoodIndex) in gems, as UIChat's Btn_Speaker prompts; false (nothing taken) when neither.
        /// </summary>
        private static bool PaySpeaker(Client c)
        {
            XElement speaker = c.Tables.Rows("OtherSetting", "ChatSpeaker").FirstOrDefault();
            XElement price = c.Tables.Row("NoGoodConfig", "NoGood", "GoodIndex", Rewards.Int(speaker, "GoodIndex"));
            string name = (string)speaker?.Attribute("GoodName") ?? string.Empty;
            bool taken = Bag.TakeByName(c, name, 1);
            if (!taken && (price == null || !Wallet.Pay(c, EMoneyList.EML_GEM, (uint)Tables.Int(price, "Price"))))
            {
                Notice.Tip(c, Notice.NoGems, TIPS_TYPE._System);
                Log.Info(c.Name, "speaker line from '" + c.Role.Name + "': no " + name + " and too few gems, not sent");
                return false;
            }
            c.Save();
            Log.Info(c.Name, "speaker line from '" + c.Role.Name + "': " + (taken ? "one " + name + " taken" : Tables.Int(price, "Price") + " gems paid, " + c.Role.Gem + " left"));
            return true;
        }

        /// <summary>A world line from c carrying a link (UIChatInfo.SetData: the type, an empty text, the link's record) to everyone online.</summary>
        public static void World(Client c, ChatDataType type, byte[] link)
        {
            RecordWriter data = new RecordWriter();
            data.Byte((byte)type);
            data.Int(0);
            data.Int(link.Length);
            data.Bytes(link);
            MSGS2C_NEWCHAT line = new MSGS2C_NEWCHAT();
            line.nType = (int)ECHATTYPE.CHAT_WORLD;
            line.nSenderID = (int)c.Role.CharId;
            line.level = (uint)c.Role.Level;
            line.strSenderName = c.Role.Name;
            line.strTargetName = string.Empty;
            line.data = data.ToArray();
            line.num = line.data.Length;
            List<Client> to = Systems.Others(c);
            to.Add(c);
            foreach (Client o in to)
                o.Send(line);
            Log.Info(c.Name, "world link " + type + " from '" + c.Role.Name + "' to " + to.Count + " player(s)");
        }
    }
}
