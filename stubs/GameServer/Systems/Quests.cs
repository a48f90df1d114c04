// Stand-in for the game's server: quests and NPC talk: the NPC quest list, an NPC's talk window, accepting, progress and handing in, from the server's quest table.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>A quest the role runs (RoleRecord.Quests): its goals' counts by variable name.</summary>
    public class QuestRecord
    {
        public int Group { get; set; }
        public int Id { get; set; }
        public Dictionary<string, int> Vars { get; set; } = new Dictionary<string, int>();
        public ulong AcceptTime { get; set; }
    }

    /// <summary>A quest the role handed in (RoleRecord.QuestLog), as the client's QuestLogItem.</summary>
    public class QuestLogRecord
    {
        public int Group { get; set; }
        public int Id { get; set; }
        public int Done { get; set; }
        public ulong FinishTime { get; set; }
        public ulong AcceptTime { get; set; }
    }

    /// <summary>
    /// Quests and NPC talk, from the quest table ("quest": Group/Quest rows in the fields of the
    /// client's Quest record, the NPCs that give and take each quest, its goals and its reward).
    /// The role's running quests and handed-in log go in the player data (ECB_QUEST, as
    /// QuestManager.SetData reads it: every group of the table with the role's running quests in it,
    /// so the client has the group a new quest is added to, then the log). The NPC quest list
    /// (MSGC2S_QUESTNPCLIST, 21/1 type 19) is answered with MSGS2C_NPCLISTANSWER (20/1 type 57) for
    /// the NPCs of the role's map: the quests each gives and takes (the client works out which it
    /// can take from its log). Touching an NPC (MSGC2S_TOUCHNPC, 21/1 type 5) answers its talk
    /// window (MSGS2C_OPENNEWTALKBOX, 20/23 type 5): its greeting and a choice for each quest the
    /// role may take there (state 4), hand in there (1) or is doing for it (3). Asking a quest's
    /// detail (21/21 type 3) answers the quest record (20/23 type 14). Accepting (21/21 type 1)
    /// adds the quest (20/23 type 6); handing in (21/21 type 2) a quest whose goals are met puts
    /// its goods in the bag (20/54 type 1), adds its experience (20/1 type 22), logs it and
    /// answers 20/23 type 10 (escort, treasure and adventure quests pay through their systems). A
    /// kill (Killed, for the combat handler to call) or talking to an NPC counts towards a goal
    /// naming it (20/23 type 9) and completes the quest when all are met (20/23 type 7). Quests
    /// taken through a window (escort, treasure hunt) show as a script choice at their NPC, whose
    /// talk-box choice (21/21 type 6) opens that window; the client also sends choice -1 when it
    /// closes the talk window and awaits no answer. Quest experience raises the role's level by the
    /// client's level table (AddExp).
    /// </summary>
    public class Quests : GameSystem
    {
        /// <summary>NewQuestInfo._type of a quest choice and of a script choice (sent back as a talk-box choice), and a quest choice's _param_3 states (UINPCTalk.Click).</summary>
        private const byte QuestChoice = 4, ScriptChoice = 1;
        private const int ChoiceHandIn = 1, ChoiceDoing = 3, ChoiceAccept = 4;
        /// <summary>MSGS2C_OPENNEWTALKBOX.ucStyle of the NPC talk window (UIManager.ShowNpcTalk).</summary>
        private const byte TalkWindow = 1;
        /// <summary>The talk window's five choice slots (UINPCTalk.item): the choices past them are not sent.</summary>
        private const int TalkSlots = 5;

        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_QUESTNPCLIST>();
                yield return Of<MSGC2S_TOUCHNPC>();
                yield return Of<MSGC2S_TALKBOXSELECT>();
                yield return Of<MSGC2S_QUERYQUESTDETAIL>();
                yield return Of<MSGC2S_ACCEPTQUEST>();
                yield return Of<MSGC2S_SHELLOUTQUEST>();
            }
        }

        public override IEnumerable<(ECBINARYDATAWITHCLIENT Type, byte[] Data)> Records(RoleRecord role, Tables tables)
        {
            RecordWriter w = new RecordWriter();
            List<XElement> groups = tables.Rows("quest", "Group").ToList();
            w.Int(groups.Count);
            foreach (XElement g in groups)
            {
                int gid = Tables.Int(g, "ID");
                List<QuestRecord> running = role.Quests.Where(q => q.Group == gid).ToList();
                w.Int(gid);
                w.Int(Tables.Int(g, "Name"));
                w.ULong(0);                 // group start time
                w.Int(running.Count);
                foreach (QuestRecord q in running)
                    Write(w, Find(tables, q.Group, q.Id), q);
            }
            List<IGrouping<int, QuestLogRecord>> logs = role.QuestLog.GroupBy(l => l.Group).ToList();
            w.Int(logs.Count);
            foreach (IGrouping<int, QuestLogRecord> g in logs)
            {
                w.Int(g.Key);
                w.Int(g.Count());
                foreach (QuestLogRecord l in g)
                {
                    w.Int(l.Id);
                    w.Int(Done(Find(tables, l.Group, l.Id), l));
                    w.ULong(l.FinishTime);
                    w.ULong(l.AcceptTime);
                }
            }
            yield return (ECBINARYDATAWITHCLIENT.ECB_QUEST, w.ToArray());
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            (byte, int) m = (param, type);
            if (m == Of<MSGC2S_TALKBOXSELECT>())
                Select(c, MySerializer.Deserialize<MSGC2S_TALKBOXSELECT>(body));
            else if (m == Of<MSGC2S_QUESTNPCLIST>())
                NpcList(c);
            else if (m == Of<MSGC2S_TOUCHNPC>())
                Touch(c, MySerializer.Deserialize<MSGC2S_TOUCHNPC>(body));
            else if (m == Of<MSGC2S_QUERYQUESTDETAIL>())
                Detail(c, MySerializer.Deserialize<MSGC2S_QUERYQUESTDETAIL>(body));
            else if (m == Of<MSGC2S_ACCEPTQUEST>())
                Accept(c, MySerializer.Deserialize<MSGC2S_ACCEPTQUEST>(body));
            else if (m == Of<MSGC2S_SHELLOUTQUEST>())
                HandIn(c, MySerializer.Deserialize<MSGC2S_SHELLOUTQUEST>(body));
        }

        /// <summary>The NPCs of the role's map with the quests each gives and takes, then no goal ranges and no scrolls.</summary>
        private static void NpcList(Client c)
        {
            List<XElement> quests = c.Tables.Rows("quest", "Quest").ToList();
            List<string> npcs = MapShapes.Of(c.Tables, c.Role.MapId).Where(s => s.NpcType != 0).Select(s => s.Name).Distinct().ToList();
            RecordWriter w = new RecordWriter();
            w.Int(npcs.Count);
            foreach (string npc in npcs)
            {
                w.String(npc);
                NpcQuests(w, quests.Where(q => (string)q.Attribute("GetNpc") == npc));
                NpcQuests(w, quests.Where(q => (string)q.Attribute("SendNpc") == npc));
            }
            w.Int(0);
            w.Int(0);
            byte[] data = w.ToArray();
            MSGS2C_NPCLISTANSWER r = new MSGS2C_NPCLISTANSWER();
            r.data = LZW.lzw_encode(data, data.Length);
            r.num = r.data.Length;
            c.Send(r);
            Log.Info(c.Name, "NPC quest list: " + npcs.Count + " NPC(s) of map " + c.Role.MapId + ", " + quests.Count + " quest(s)");
        }

        /// <summary>One NPC's give or take list by group: the group id (OnNpcQuestList), then NpcQuestInfo.SetData's group, count and _NpcQuestInfo rows.</summary>
        private static void NpcQuests(RecordWriter w, IEnumerable<XElement> quests)
        {
            List<IGrouping<int, XElement>> groups = quests.GroupBy(GroupOf).ToList();
            w.Int(groups.Count);
            foreach (IGrouping<int, XElement> g in groups)
            {
                w.Int(g.Key);
                w.Int(g.Key);
                w.Int(g.Count());
                foreach (XElement q in g)
                {
                    w.Int(Tables.Int(q, "ID"));
                    w.UInt((uint)Tables.Int(q, "Level"));
                    w.Byte((byte)Tables.Int(q, "Type"));
                    w.Int(Tables.Int(q, "UnAcceptDist"));
                    w.Byte(unchecked((byte)Occupation(q)));
                    w.Byte(0);                  // camp: any
                    w.Byte((byte)Tables.Int(q, "Level"));
                    w.Int(0);                   // double reward cost
                    w.Int(Tables.Int(q, "RedoTimes"));
                    w.Int(Tables.Int(q, "Name"));
                    List<XElement> pre = q.Elements("PreQuest").ToList();
                    w.Int(pre.Count);
                    foreach (XElement p in pre)
                    {
                        w.Int(Tables.Int(p, "Group"));
                        w.Int(Tables.Int(p, "Quest"));
                    }
                    w.Int(0);                   // either-of pre-quests
                    Pay(w, q);
                }
            }
        }

        /// <summary>The talk window of the NPC touched: its greeting and its quest choices for the role.</summary>
        private static void Touch(Client c, MSGC2S_TOUCHNPC m)
        {
            Shape npc = m.nNpcID != 0 ? MapShapes.Find(m.nNpcID)
                : MapShapes.Of(c.Tables, c.Role.MapId).FirstOrDefault(s => s.Name == m.szNpcName);
            if (npc == null || npc.NpcType == 0)
            {
                Log.Info(c.Name, "touched no NPC (" + m.nNpcID + " '" + m.szNpcName + "')");
                return;
            }
            Reached(c, npc.Name);
            List<NewQuestInfo> choices = new List<NewQuestInfo>();
            foreach (XElement q in c.Tables.Rows("quest", "Quest"))
            {
                QuestRecord run = Running(c.Role, GroupOf(q), Tables.Int(q, "ID"));
                if (run == null && Windows.ContainsKey(Tables.Int(q, "Type")) && (string)q.Attribute("GetNpc") == npc.Name)
                {
                    choices.Add(new NewQuestInfo { _type = ScriptChoice, _text = (uint)Tables.Int(q, "Name"), _value = ChoiceValue(q), _param_4 = GroupOf(q), _param_5 = Tables.Int(q, "ID") });
                    continue;
                }
                int state = 0;
                if (run != null && (string)q.Attribute("SendNpc") == npc.Name)
                    state = Met(q, run) ? ChoiceHandIn : ChoiceDoing;
                else if (run == null && (string)q.Attribute("GetNpc") == npc.Name && CanAccept(c.Role, q) && Allows(c, q))
                    state = ChoiceAccept;
                if (state == 0)
                    continue;
                NewQuestInfo i = new NewQuestInfo();
                i._type = QuestChoice;
                i._param_0 = Tables.Int(q, "Name");
                i._param_3 = state;
                i._param_4 = GroupOf(q);
                i._param_5 = Tables.Int(q, "ID");
                choices.Add(i);
            }
            MSGS2C_OPENNEWTALKBOX r = new MSGS2C_OPENNEWTALKBOX();
            r.nNpcID = (int)npc.TempId;
            r.ucStyle = TalkWindow;
            r._talk = (uint)c.Tables.Rows("quest", "Npc").Where(n => (string)n.Attribute("Name") == npc.Name).Select(n => Tables.Int(n, "Talk")).FirstOrDefault();
            r._talkParams = string.Empty;
            r.data = choices.Take(TalkSlots).ToArray();
            r.num = r.data.Length;
            c.Send(r);
            Log.Info(c.Name, "talks with " + npc.Name + " " + npc.TempId + ": " + string.Join(", ", r.data.Select(i => "quest " + i._param_4 + "/" + i._param_5 + " state " + i._param_3)));
        }

        /// <summary>A quest's record for the client's accept dialog (nType 1), path-finding (2) or quest window (0).</summary>
        private static void Detail(Client c, MSGC2S_QUERYQUESTDETAIL m)
        {
            XElement q = Find(c.Tables, (int)m.groupID, (int)m.questID);
            if (q == null)
            {
                Log.Info(c.Name, "detail of quest " + m.groupID + "/" + m.questID + ": not in the quest table");
                return;
            }
            RecordWriter w = new RecordWriter();
            Write(w, q, Running(c.Role, (int)m.groupID, (int)m.questID));
            MSGS2C_QUESTDETAIL_V2 r = new MSGS2C_QUESTDETAIL_V2();
            r.qNpcID = (int)m.npcID;
            r.nType = (int)m.nType;
            r.groupID = m.groupID;
            r.questID = m.questID;
            r.data = w.ToArray();
            r.num = (uint)r.data.Length;
            c.Send(r);
            Log.Info(c.Name, "detail of quest " + m.groupID + "/" + m.questID + " (type " + m.nType + ")");
        }

        private static void Accept(Client c, MSGC2S_ACCEPTQUEST m)
        {
            XElement q = Find(c.Tables, (int)m.groupID, (int)m.questID);
            Shape npc = MapShapes.Find(m.npcID);
            if (q == null || Running(c.Role, (int)m.groupID, (int)m.questID) != null || !CanAccept(c.Role, q) || !Allows(c, q)
                || m.npcID != 0 && (npc == null || npc.Name != (string)q.Attribute("GetNpc")))
            {
                Log.Info(c.Name, "accept of quest " + m.groupID + "/" + m.questID + " at npc " + m.npcID + " refused");
                return;
            }
            Take(c, q);
            c.Save();
        }

        /// <summary>Adds the quest to the role's running quests with its goals at 0 and sends it (20/23 type 6); the caller saves.</summary>
        public static void Take(Client c, XElement q)
        {
            QuestRecord run = new QuestRecord { Group = GroupOf(q), Id = Tables.Int(q, "ID"), AcceptTime = Now() };
            foreach (XElement v in q.Elements("Variable"))
                run.Vars[(string)v.Attribute("Name")] = 0;
            c.Role.Quests.Add(run);
            if (Tables.Int(q, "Type") == (int)EQuestType.QUESTTYPE_BOUNTY)
                Bounty.Taken(c, q);
            RecordWriter w = new RecordWriter();
            Write(w, q, run);
            MSGS2C_QUESTADD r = new MSGS2C_QUESTADD();
            r.nGroupID = run.Group;
            r.data = w.ToArray();
            r.num = r.data.Length;
            c.Send(r);
            Log.Info(c.Name, "'" + c.Role.Name + "' accepts quest " + run.Group + "/" + run.Id + (Met(q, run) ? ", ready to hand in" : ", goals " + string.Join(", ", run.Vars.Keys)));
        }

        /// <summary>The first quest of that type the role may take now (not running, <see cref="CanAccept"/>), or null.</summary>
        public static XElement Offer(Client c, EQuestType type)
        {
            return c.Tables.Rows("quest", "Quest").FirstOrDefault(q => Tables.Int(q, "Type") == (int)type
                && Running(c.Role, GroupOf(q), Tables.Int(q, "ID")) == null && CanAccept(c.Role, q));
        }

        /// <summary>A running quest of that type, or null.</summary>
        public static QuestRecord RunningOf(Client c, EQuestType type)
        {
            return c.Role.Quests.FirstOrDefault(r => Tables.Int(Find(c.Tables, r.Group, r.Id), "Type") == (int)type);
        }

        /// <summary>The quest types taken through a window, not a talk: the escort (UICarriage, Carriage) and the treasure hunt (UIAncientTreasures, Treasure); their NPC's choice opens it.</summary>
        private static readonly Dictionary<int, UI_ID_NAME> Windows = new Dictionary<int, UI_ID_NAME>
        {
            { (int)EQuestType.QUESTTYPE_CARRIAGE, UI_ID_NAME.UICarriage },
            { (int)EQuestType.QUESTTYPE_TREASURES, UI_ID_NAME.UIAncientTreasures },
        };

        /// <summary>
        /// A talk-box choice: the script choice of a quest taken through a window (its value the
        /// quest's) at the NPC that gives it opens that window (20/55 type 6
        /// MSGS2C_SCRIPT_OPEN_INTERFACE {UI id}); choice -1 is the talk window closing.
        /// </summary>
        private static void Select(Client c, MSGC2S_TALKBOXSELECT s)
        {
            Shape npc = MapShapes.Find((uint)s.para[2]);
            XElement q = c.Tables.Rows("quest", "Quest").FirstOrDefault(e => Windows.ContainsKey(Tables.Int(e, "Type")) && ChoiceValue(e) == s.nSelectRet);
            if (s.nSelectRet < 0 || q == null || npc == null || npc.Name != (string)q.Attribute("GetNpc"))
            {
                Log.Info(c.Name, "talk box choice " + s.nSelectRet + " of script " + s.nScriptID + " (npc " + s.para[2] + "): no script, no answer");
                return;
            }
            MSGS2C_SCRIPT_OPEN_INTERFACE r = new MSGS2C_SCRIPT_OPEN_INTERFACE();
            r.UI_ID = (int)Windows[Tables.Int(q, "Type")];
            c.Send(r);
            Log.Info(c.Name, npc.Name + " opens window " + Windows[Tables.Int(q, "Type")] + " for quest " + GroupOf(q) + "/" + Tables.Int(q, "ID"));
        }

        private static int ChoiceValue(XElement q)
        {
            return GroupOf(q) * 1000 + Tables.Int(q, "ID");
        }

        /// <summary>Talking to an NPC counts towards each running quest goal that names it (an escort's destination).</summary>
        private static void Reached(Client c, string npc)
        {
            foreach (QuestRecord run in c.Role.Quests.Where(r => r.Vars.ContainsKey(npc)).ToList())
                Count(c, run, npc);
        }

        private static void HandIn(Client c, MSGC2S_SHELLOUTQUEST m)
        {
            XElement q = Find(c.Tables, (int)m.groupID, (int)m.questID);
            QuestRecord run = Running(c.Role, (int)m.groupID, (int)m.questID);
            Shape npc = MapShapes.Find(m.npcID);
            if (q == null || run == null || !Met(q, run)
                || m.npcID != 0 && (npc == null || npc.Name != (string)q.Attribute("SendNpc")))
            {
                Log.Info(c.Name, "hand-in of quest " + m.groupID + "/" + m.questID + " at npc " + m.npcID + " refused");
                return;
            }
            HandOver(c, q, run);
        }

        /// <summary>Pays a running quest whose goals are met (its goods, experience and its system's reward), logs it (<see cref="Finish"/>) and saves.</summary>
        public static void HandOver(Client c, XElement q, QuestRecord run)
        {
            RoleRecord role = c.Role;
            List<string> paid = new List<string>();
            XElement pay = q.Element("Pay");
            foreach (XElement g in pay == null ? Enumerable.Empty<XElement>() : pay.Elements("Goods"))
            {
                if (Occupation(g) != -1 && Occupation(g) != role.Occupation)
                    continue;
                ItemRecord item = new ItemRecord
                {
                    Name = (string)g.Attribute("Name"),
                    Amount = Math.Max(1, Tables.Int(g, "Number")),
                };
                Rewards.ToBag(c, item);
                paid.Add(item.Amount + " x " + item.Name);
            }
            ulong exp = (ulong)(pay == null ? Enumerable.Empty<XElement>() : pay.Elements("Reward"))
                .Where(r => Tables.Int(r, "Type") == (int)PayType.PAY_TYPE_EXP).Sum(r => Tables.Int(r, "Value"));
            if (exp > 0)
                paid.Add(AddExp(c, exp));
            if (Tables.Int(q, "Type") == (int)EQuestType.QUESTTYPE_CARRIAGE)
                paid.Add(Carriage.Finish(c));
            if (Tables.Int(q, "Type") == (int)EQuestType.QUESTTYPE_TREASURES)
                paid.Add(Treasure.Finish(c));
            if (Tables.Int(q, "Type") == (int)EQuestType.QUESTTYPE_ADVENTURE)
                paid.Add(Adventure.Finish(c, q));
            if (Tables.Int(q, "Type") == (int)EQuestType.QUESTTYPE_FAMILY || Tables.Int(q, "Type") == (int)EQuestType.QUESTTYPE_FAMILYTTable)
                paid.Add(GuildQuest.Finish(c, q));
            Finish(c, run);
            c.Save();
            Log.Info(c.Name, "'" + role.Name + "' hands in quest " + run.Group + "/" + run.Id + ": " + string.Join(", ", paid));
        }

        /// <summary>
        /// A monster the role killed (for the combat handler): each running quest goal that names
        /// the monster counts one up, and a quest whose goals are all met is complete.
        /// </summary>
        public static void Killed(Client c, Shape monster)
        {
            foreach (QuestRecord run in c.Role.Quests.Where(r => r.Vars.ContainsKey(monster.Name)).ToList())
                Count(c, run, monster.Name);
        }

        /// <summary>One more towards a running quest's goal of that name (20/23 type 9); when all its goals are met the quest is complete (20/23 type 7).</summary>
        private static void Count(Client c, QuestRecord run, string name)
        {
            XElement q = Find(c.Tables, run.Group, run.Id);
            int final = Tables.Int(q.Elements("Variable").First(e => (string)e.Attribute("Name") == name), "Final");
            if (run.Vars[name] >= final)
                return;
            run.Vars[name]++;
            MSGS2C_UPDATEQUESTVAR u = new MSGS2C_UPDATEQUESTVAR();
            u.nGroupID = run.Group;
            u.nQuestID = run.Id;
            u.nValue = run.Vars[name];
            u.szValName = name;
            c.Send(u);
            if (Met(q, run))
            {
                MSGS2C_QUESTCOMPLETE done = (MSGS2C_QUESTCOMPLETE)Activator.CreateInstance(typeof(MSGS2C_QUESTCOMPLETE), true);
                done.nGroupID = run.Group;
                done.nQuestID = run.Id;
                c.Send(done);
                if (Tables.Int(q, "Type") == (int)EQuestType.QUESTTYPE_BOUNTY)
                    c.Send(new MSGS2C_COMPLETEREWARDQUEST());
            }
            c.Save();
            Log.Info(c.Name, "quest " + run.Group + "/" + run.Id + ": " + name + " " + run.Vars[name] + "/" + final);
        }

        /// <summary>
        /// Adds experience to the role (20/1 type 22 MSGS2C_ADDPLAYEREXP {total, added}) and raises its
        /// level while its total reaches the next level's Experience in the client's level table
        /// (playerexp), each level with 20/1 type 23 MSGS2C_PLAYERLEVELUP and the talent points left (Talent.SendPoints);
        /// the caller saves. Returns what it did, for the log.
        /// </summary>
        public static string AddExp(Client c, ulong exp)
        {
            RoleRecord role = c.Role;
            role.Exp += exp;
            MSGS2C_ADDPLAYEREXP e = new MSGS2C_ADDPLAYEREXP();
            e.unExp = role.Exp;
            e.AddExp = exp;
            c.Send(e);
            string done = exp + " exp";
            Dictionary<int, ulong> starts = c.Tables.Rows("playerexp", "Exp").ToDictionary(x => Tables.Int(x, "Level"), x => (ulong)Tables.Int(x, "Experience"));
            while (starts.ContainsKey(role.Level + 1) && role.Exp >= starts[role.Level + 1])
            {
                role.Level++;
                MSGS2C_PLAYERLEVELUP up = new MSGS2C_PLAYERLEVELUP();
                up.nPlayerID = role.CharId;
                up.ucChangeLevel = role.Level;
                up.unExp = role.Exp;
                up.unPrvExp = starts[role.Level];
                up.unNextExp = starts.ContainsKey(role.Level + 1) ? starts[role.Level + 1] : 0;
                up.usBaseMaxHp = role.MaxHp;
                up.usBaseMaxMp = (ushort)role.MaxMp;
                c.Send(up);
                Talent.SendPoints(c);
                done += ", level " + role.Level;
            }
            return done;
        }

        /// <summary>Meets all of a running quest's goals at once (a bounty finished for gems), as that many kills would.</summary>
        public static void Complete(Client c, QuestRecord run)
        {
            foreach (XElement v in Find(c.Tables, run.Group, run.Id).Elements("Variable"))
                while (run.Vars[(string)v.Attribute("Name")] < Tables.Int(v, "Final"))
                    Count(c, run, (string)v.Attribute("Name"));
        }

        /// <summary>Takes a handed-in quest off the running ones into the log and answers 20/23 type 10; the caller pays and saves.</summary>
        public static void Finish(Client c, QuestRecord run)
        {
            RoleRecord role = c.Role;
            role.Quests.Remove(run);
            QuestLogRecord log = role.QuestLog.FirstOrDefault(l => l.Group == run.Group && l.Id == run.Id);
            if (log == null)
                role.QuestLog.Add(log = new QuestLogRecord { Group = run.Group, Id = run.Id });
            log.Done = Done(Find(c.Tables, run.Group, run.Id), log) + 1;
            log.AcceptTime = run.AcceptTime;
            log.FinishTime = Now();
            MSGS2C_SHELLQUESTOUT r = new MSGS2C_SHELLQUESTOUT();
            r.nGroupID = run.Group;
            r.nQuestID = run.Id;
            c.Send(r);
            // A quest that may be taken again leaves the client's group (20/23 type 8), which keeps
            // handed-in quests and would refuse the same quest added anew.
            if (Tables.Int(Find(c.Tables, run.Group, run.Id), "RedoTimes") > 0)
                c.Send(new MSGS2C_QUESTREMOVE { nGroupID = run.Group, nQuestID = run.Id });
        }

        /// <summary>Whether all of a running quest's goals are met.</summary>
        public static bool Met(Client c, QuestRecord run)
        {
            return Met(Find(c.Tables, run.Group, run.Id), run);
        }

        /// <summary>The quest table's row of a quest.</summary>
        public static XElement Row(Client c, QuestRecord run)
        {
            return Find(c.Tables, run.Group, run.Id);
        }

        /// <summary>The quest in the order Quest.SetData reads it; run null is a quest not taken (state none).</summary>
        private static void Write(RecordWriter w, XElement q, QuestRecord run)
        {
            EQuestState state = run == null ? EQuestState.QUEST_STATE_NONE : Met(q, run) ? EQuestState.QUEST_STATE_CANDILIVER : EQuestState.QUEST_STATE_DOING;
            w.Int(Tables.Int(q, "ID"));
            w.Int(Tables.Int(q, "Level"));
            w.Int(0);                           // country: any
            w.Int(Occupation(q));
            w.Int(0);                           // double reward cost
            foreach (string a in new[] { "Name", "Dest", "UnAcceptDist", "DoingDist", "CandiliverDist", "FailedDist", "Type" })
                w.Int(Tables.Int(q, a));
            w.Int((int)state);
            foreach (string a in new[] { "NextPathGroup", "NextPathQuest", "AcceptTalk", "ShellTalk", "DoingTalk", "FailedTalk", "Level" })
                w.Int(Tables.Int(q, a));
            w.Byte((byte)Tables.Int(q, "AutoShellout"));
            w.ULong(run == null ? 0 : run.AcceptTime);
            w.ULong(0);                         // time left: no time limit
            w.Byte((byte)Tables.Int(q, "CanDisband"));
            w.Byte((byte)Tables.Int(q, "AutoFindWay"));
            List<XElement> pre = q.Elements("PreQuest").ToList();
            w.Int(pre.Count);
            foreach (XElement p in pre)
            {
                w.Int(Tables.Int(p, "Group"));
                w.Int(Tables.Int(p, "Quest"));
            }
            Pay(w, q);
            List<XElement> vars = q.Elements("Variable").ToList();
            w.Int(vars.Count);
            foreach (XElement v in vars)
            {
                string name = (string)v.Attribute("Name");
                w.Int(run == null ? 0 : run.Vars[name]);
                w.Int(Tables.Int(v, "Final"));
                w.String(name);
                w.Int(Tables.Int(v, "Desc"));
            }
        }

        /// <summary>The reward as CQuestCompletePay.setData reads it, after its present flag.</summary>
        private static void Pay(RecordWriter w, XElement q)
        {
            XElement pay = q.Element("Pay");
            List<XElement> goods = pay == null ? new List<XElement>() : pay.Elements("Goods").ToList();
            List<XElement> rewards = pay == null ? new List<XElement>() : pay.Elements("Reward").ToList();
            w.Byte(1);
            w.Int(goods.Count);
            foreach (XElement g in goods)
            {
                w.String((string)g.Attribute("Name"));
                w.Int(Math.Max(1, Tables.Int(g, "Number")));
                w.Int(Occupation(g));
                w.Int(0);                       // fixed choice
            }
            w.Int(0);                           // no goods to choose from
            w.Int(rewards.Count);
            foreach (XElement r in rewards)
            {
                w.Int(Tables.Int(r, "Type"));
                w.ULong((ulong)Tables.Int(r, "Value"));
            }
        }

        /// <summary>An adventure quest while its adventure is under way, a guild quest while the role's guild and daily count allow it.</summary>
        private static bool Allows(Client c, XElement q)
        {
            return Adventure.Allows(c, q) && GuildQuest.Allows(c, q);
        }

        /// <summary>Handed in fewer times than it may be taken again (RedoTimes, none by default), its pre-quests handed in and the role's level enough.</summary>
        private static bool CanAccept(RoleRecord role, XElement q)
        {
            return !role.QuestLog.Any(l => l.Group == GroupOf(q) && l.Id == Tables.Int(q, "ID") && Done(q, l) > Tables.Int(q, "RedoTimes") - 1)
                && q.Elements("PreQuest").All(p => role.QuestLog.Any(l => l.Group == Tables.Int(p, "Group") && l.Id == Tables.Int(p, "Quest")))
                && role.Level >= Tables.Int(q, "Level");
        }

        /// <summary>The times a logged quest was handed in; of one that may be taken again (RedoTimes), today's only, as the client's ReCheckQuestLog starts them afresh on a new day.</summary>
        private static int Done(XElement q, QuestLogRecord l)
        {
            return Rewards.Int(q, "RedoTimes") > 0 && DateTimeOffset.FromUnixTimeSeconds((long)l.FinishTime).UtcDateTime.Date != Clock.UtcNow.Date ? 0 : l.Done;
        }

        private static bool Met(XElement q, QuestRecord run)
        {
            return q.Elements("Variable").All(v => run.Vars[(string)v.Attribute("Name")] >= Tables.Int(v, "Final"));
        }

        private static QuestRecord Running(RoleRecord role, int group, int id)
        {
            return role.Quests.FirstOrDefault(r => r.Group == group && r.Id == id);
        }

        private static XElement Find(Tables tables, int group, int id)
        {
            return tables.Rows("quest", "Quest").FirstOrDefault(q => GroupOf(q) == group && Tables.Int(q, "ID") == id);
        }

        private static int GroupOf(XElement q)
        {
            return Tables.Int(q.Parent, "ID");
        }

        /// <summary>A row's Occupation, -1 (any) when it names none.</summary>
        private static int Occupation(XElement e)
        {
            return e.Attribute("Occupation") == null ? -1 : Tables.Int(e, "Occupation");
        }

        private static ulong Now()
        {
            return (ulong)Clock.Unix.ToUnixTimeSeconds();
        }
    }
}
