// Stand-in for the game's server: the quest system's messages sent on entering a map (jobs.md 13, quests and NPC talk).
using System.Collections.Generic;

namespace ServerStandIn
{
    /// <summary>
    /// Quests and NPC talk. The NPC quest list (MSGC2S_QUESTNPCLIST, 21/1 type 19, on each map) is
    /// answered with MSGS2C_NPCLISTANSWER (20/1 type 57, NetManager.OnNpcQuestList), LZW data in the order
    /// it reads: the NPCs with quests to take or hand in, the quest groups' goal ranges, the quest
    /// scrolls. The store keeps no quests of a role, so all three are empty. A talk-box choice
    /// (MSGC2S_TALKBOXSELECT, 21/21 type 6) runs the NPC's script on the server, which the stand-in has
    /// none of; the client sends one with choice -1 and script 0 when it closes the talk window (also
    /// on entering a map) and awaits no answer.
    /// </summary>
    public class Quests : GameSystem
    {
        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_QUESTNPCLIST>();
                yield return Of<MSGC2S_TALKBOXSELECT>();
            }
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            if ((param, (int)type) == Of<MSGC2S_TALKBOXSELECT>())
            {
                MSGC2S_TALKBOXSELECT m = MySerializer.Deserialize<MSGC2S_TALKBOXSELECT>(body);
                Log.Info(c.Name, "talk box choice " + m.nSelectRet + " of script " + m.nScriptID + " (npc " + m.para[2] + "): no script, no answer");
                return;
            }
            // The store keeps no quests of a role: no NPC with a quest for it, no goal ranges, no scrolls.
            RecordWriter w = new RecordWriter();
            w.Int(0);
            w.Int(0);
            w.Int(0);
            byte[] data = w.ToArray();
            MSGS2C_NPCLISTANSWER r = new MSGS2C_NPCLISTANSWER();
            r.data = LZW.lzw_encode(data, data.Length);
            r.num = r.data.Length;
            c.Send(r);
            Log.Info(c.Name, "NPC quest list: no quests");
        }
    }
}
