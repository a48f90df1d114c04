// Stand-in for the game's server: the crystal dial of the recharge-activity window (UICrystalDial).
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>
    /// The crystal dial. The role's spins made go on entering as the script variable CrystalDialCount, whose next
    /// spin (count + 1) the client looks up in its MiscConfig CrystalDial. A spin (MSGC2S_MISC_CRYSTALDIAL_QUEST,
    /// 21/77 type 59) of a row the table has takes its cost in gems and gives the gems of the slot won; answered
    /// with MSGS2C_MISC_CRYSTALDIAL_RESULT (20/77 type 77 {slot 1-8, the gems after the cost, before the win}) and
    /// the count's script variable. The real server rolls the slot; the stand-in rolls none: the role's n-th spin
    /// wins the slots in turn, slot (n - 1) % 8 + 1.
    /// </summary>
    public class CrystalDial : GameSystem
    {
        private const string Count = "CrystalDialCount";

        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get { yield return Of<MSGC2S_MISC_CRYSTALDIAL_QUEST>(); }
        }

        public override void Entered(Client c)
        {
            Rewards.ScriptVar(c, Count, c.Role.CrystalDialCount);
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            int spin = c.Role.CrystalDialCount + 1;
            XElement row = Tables.Child(c.Tables.Get("MiscConfig")?.Element("CrystalDial"), "Dial", "count", spin);
            if (row == null || !Wallet.Pay(c, EMoneyList.EML_GEM, (uint)Tables.Int(row, "cost")))
            {
                Log.Info(c.Name, "crystal dial spin " + spin + ": none left or too few gems");
                return;
            }
            MSGS2C_MISC_CRYSTALDIAL_RESULT result = new MSGS2C_MISC_CRYSTALDIAL_RESULT();
            result.rindex = (byte)((spin - 1) % 8 + 1);
            result.gembeforeadd = c.Role.Gem;
            int won = Tables.Int(row.Elements("CystalGoods").ElementAt(result.rindex - 1), "num");
            Wallet.Gain(c, EMoneyList.EML_GEM, (uint)won);
            c.Role.CrystalDialCount = spin;
            c.Save();
            c.Send(result);
            Rewards.ScriptVar(c, Count, spin);
            Log.Info(c.Name, "crystal dial spin " + spin + " for " + Tables.Int(row, "cost") + " gems: slot " + result.rindex + ", " + won + " gems (" + result.gembeforeadd + " -> " + c.Role.Gem + ")");
        }
    }
}
