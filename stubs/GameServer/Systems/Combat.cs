// Stand-in for the game's server: combat (a skill used on a monster, its hurt, death and drop; a skill's buffs; the role's death and revival).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>A buff on a role and when it ends (Unix seconds).</summary>
    public class BuffRecord
    {
        public int Id;
        public int Level;
        public uint End;
    }

    /// <summary>
    /// Combat. A skill use (MSGC2S_USESKILL, 21/54 type 1) of a skill the role knows is
    /// answered with its cast (MSGS2C_BEGINSKILL, 20/53 type 1 → OnSkillUsed). A skill level's
    /// hurt (SUFFER_RESULT/SKILLRESULT_HURT AtkAddValue of the skill table) takes that many hit
    /// points from the monster it names (MSGS2C_SKILLHURTRESULT, 20/53 type 2 → OnMsgSkillHurt);
    /// at 0 it dies (MSGS2C_ATKDEAD, 20/1 type 16 → OnAtkDead) and drops an item on its place
    /// (MSGS2C_ITEMDROPREGION, 20/58 type 1 → OnDropRegion), which its killer picks up (MSGC2S_PICKUP,
    /// 21/1 type 93 → the bag and MSGS2C_PICKUP, 20/54 type 6). A monster that is hit and lives strikes
    /// back at once for its level (the only strength the monster table gives it); the role at 0
    /// dies and gets the revive choice (MSGS2C_RELIVE_INFO, 20/1 type 191 → UIReborn), and the
    /// choice (MSGC2S_RELIVE_SELECT, 21/1 type 99) revives it with full hit points
    /// (MSGS2C_RELIVE, 20/1 type 17). A hit on another role, out of peace mode (Pk), takes its hit
    /// points the same way; it dies by its killer's name, and the killer gets a PK value. The roles
    /// on the map see the casts, hurts, deaths, revivals and buffs. A skill level's caster buffs (CASTER_RESULT/
    /// SKILLRESULT_BUFF_ADD) go on the role for the buff table's LastTime (MSGS2C_ADDBUFF, 20/1
    /// type 83; MSGS2C_DELBUFF, type 84, when it ends) and are listed on request (MSGC2S_BUFFSHOW,
    /// 21/88 → MSGS2C_BUFFSHOW, 20/88 → UIBuffShow).
    /// </summary>
    public class Combat : GameSystem
    {
        private const int PeaceRelive = 2;
        private static readonly Dictionary<uint, List<BuffRecord>> buffs = new Dictionary<uint, List<BuffRecord>>();
        private static uint lastDrop;
        /// <summary>The items lying where monsters died, by drop id, and the role that may pick each up.</summary>
        private static readonly Dictionary<uint, (ItemRecord Item, uint Owner)> drops = new Dictionary<uint, (ItemRecord, uint)>();
        /// <summary>The lead (sustained) skill each role is casting, by role id, until it stops.</summary>
        private static readonly Dictionary<uint, SkillRecord> leading = new Dictionary<uint, SkillRecord>();

        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_USESKILL>();
                yield return Of<MSGC2S_BUFFSHOW>();
                yield return Of<MSGC2S_RELIVE_SELECT>();
                yield return Of<MSGC2S_PICKUP>();
                yield return Of<MSGC2S_STOPLEADSKILL>();
            }
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            if ((param, type) == Of<MSGC2S_USESKILL>())
                UseSkill(c, MySerializer.Deserialize<MSGC2S_USESKILL>(body));
            else if ((param, type) == Of<MSGC2S_RELIVE_SELECT>())
                Relive(c, MySerializer.Deserialize<MSGC2S_RELIVE_SELECT>(body).type);
            else if ((param, type) == Of<MSGC2S_PICKUP>())
                PickUp(c, MySerializer.Deserialize<MSGC2S_PICKUP>(body));
            else if ((param, type) == Of<MSGC2S_STOPLEADSKILL>())
                StopLead(c);
            else
                ShowBuffs(c);
        }

        private static void UseSkill(Client c, MSGC2S_USESKILL m)
        {
            RoleRecord r = c.Role;
            SkillRecord known = r.Skills.FirstOrDefault(s => s.Id == m.nSkillID);
            if (known == null || r.Hp == 0)
            {
                Log.Info(c.Name, "skill " + m.nSkillID + " refused: " + (known == null ? "not a skill of the role" : "the role is dead"));
                return;
            }
            XElement level = SkillSystem.Level(c.Tables, known.Id, known.Level);
            MSGS2C_BEGINSKILL begin = new MSGS2C_BEGINSKILL();
            begin.nSkillID = known.Id;
            begin.nSkillLevel = known.Level;
            begin.nCasterType = (int)ObjectType.NTYPE_PLAYER;
            begin.nCasterID = r.CharId;
            begin.nTargetType = m.nTargetType;
            begin.nTargetID = (uint)m.nTargetID;
            begin.nSkillUseTime = (ulong)Clock.Unix.ToUnixTimeMilliseconds();
            begin.nCasterFaceDir = m.fCastDir;
            Seen(c, begin);
            Log.Info(c.Name, "uses skill " + known.Id + " level " + known.Level + " on " + m.nTargetType + "/" + m.nTargetID);
            lock (leading)
                if ((string)level?.Ancestors("SKILL_COMMON_SKILL").FirstOrDefault()?.Attribute("SkillUseSustained") is "true" or "1")
                    leading[r.CharId] = known;
                else
                    leading.Remove(r.CharId);
            if (level == null)
                return;
            foreach (XElement add in level.Descendants("CASTER_RESULT").Elements("SKILLRESULT_BUFF_ADD"))
                AddBuff(c, Tables.Int(add, "BuffID"), Tables.Int(add, "BuffLevel"));
            XElement hurt = level.Descendants("SKILLRESULT_HURT").FirstOrDefault();
            if (hurt == null)
                return;
            ulong damage = (ulong)Tables.Int(hurt, "AtkAddValue");
            Shape target = m.nTargetType == (int)ObjectType.NTYPE_MONSTER ? MapShapes.Find((uint)m.nTargetID) : null;
            if (target != null && target.MapId == r.MapId)
                Hit(c, known, target, damage);
            Client victim = m.nTargetType == (int)ObjectType.NTYPE_PLAYER ? Move.OnMap(c, false).FirstOrDefault(o => o.Role.CharId == (uint)m.nTargetID) : null;
            if (victim != null)
                Hit(c, known, victim, damage);
        }

        /// <summary>
        /// The client's stop of its lead skill (MSGC2S_STOPLEADSKILL, 21/54 type 4: auto-fight's last use, a tutorial
        /// step): the skill ends for the roles on the map (MSGS2C_SKILLEND → Role.EndSkill). None of the skill
        /// table's skills is a lead skill (SkillUseSustained), so mostly none runs and nothing is answered.
        /// </summary>
        private static void StopLead(Client c)
        {
            SkillRecord known;
            lock (leading)
                if (leading.TryGetValue(c.Role.CharId, out known))
                    leading.Remove(c.Role.CharId);
            if (known == null)
            {
                Log.Info(c.Name, "stop of the lead skill: none running, no answer");
                return;
            }
            MSGS2C_SKILLEND end = new MSGS2C_SKILLEND();
            end.nSkillID = known.Id;
            end.nSkillLevel = known.Level;
            end.nCasterType = (int)ObjectType.NTYPE_PLAYER;
            end.nCasterID = c.Role.CharId;
            Seen(c, end);
            Log.Info(c.Name, "lead skill " + known.Id + " stopped");
        }

        /// <summary>
        /// The role's hit on another role: only out of peace mode (as the client's own rule,
        /// UIManager.PlayerCanAttactByMain); at 0 hit points the other dies, gets the revive choice
        /// with its killer's name, and the killer a PK value.
        /// </summary>
        private static void Hit(Client c, SkillRecord skill, Client victim, ulong damage)
        {
            RoleRecord v = victim.Role;
            if (c.Role.PkState == (byte)EPKState.PKSTATE_IDLE || v.Hp == 0)
            {
                Log.Info(c.Name, "hit on " + v.Name + " refused: " + (v.Hp == 0 ? "dead" : "in peace mode"));
                return;
            }
            v.Hp -= Math.Min(damage, v.Hp);
            victim.Save();
            Seen(c, Hurt(ObjectType.NTYPE_PLAYER, c.Role.CharId, ObjectType.NTYPE_PLAYER, v.CharId, v.Hp, skill.Id, skill.Level, damage));
            Log.Info(c.Name, "hits " + v.Name + " for " + damage + ": " + v.Hp + "/" + v.MaxHp + " left");
            if (v.Hp > 0)
                return;
            Seen(c, Dead(ObjectType.NTYPE_PLAYER, c.Role.CharId, ObjectType.NTYPE_PLAYER, v.CharId, v.X, v.Z));
            victim.Send(ReliveInfo(ObjectType.NTYPE_PLAYER, c.Role.CharId, c.Role.Name));
            Log.Info(victim.Name, "dies, killed by " + c.Role.Name);
            Pk.Killed(c);
        }

        /// <summary>A message every client on the role's map gets, its own included.</summary>
        private static void Seen(Client c, NullUserCmd m)
        {
            foreach (Client o in Move.OnMap(c, true))
                o.Send(m);
        }

        /// <summary>The role's hit on a monster; a dead monster drops, a living one strikes back.</summary>
        private static void Hit(Client c, SkillRecord skill, Shape target, ulong damage)
        {
            ulong left, taken;
            lock (target)
            {
                if (target.Hp == 0)
                    return;
                taken = Math.Min(damage, target.Hp);
                target.Hp -= taken;
                left = target.Hp;
            }
            Seen(c, Hurt(ObjectType.NTYPE_PLAYER, c.Role.CharId, ObjectType.NTYPE_MONSTER, target.TempId, left, skill.Id, skill.Level, damage));
            Log.Info(c.Name, "hits " + target.Name + " " + target.TempId + " for " + damage + ": " + left + "/" + target.MaxHp + " left");
            GuildBoss.Hit(c, taken, left);
            if (left == 0)
            {
                Seen(c, Dead(ObjectType.NTYPE_PLAYER, c.Role.CharId, ObjectType.NTYPE_MONSTER, target.TempId, target.X, target.Z));
                ItemRecord dropped = Drop(c, target);
                Quests.Killed(c, target);
                Bosses.Killed(c, target, dropped);
                CopyRoom.Progress(c);
                return;
            }
            StrikeBack(c, target);
        }

        private static void StrikeBack(Client c, Shape monster)
        {
            RoleRecord r = c.Role;
            ulong damage = (ulong)monster.Level;
            r.Hp -= Math.Min(damage, r.Hp);
            c.Save();
            Seen(c, Hurt(ObjectType.NTYPE_MONSTER, monster.TempId, ObjectType.NTYPE_PLAYER, r.CharId, r.Hp, 0, 0, damage));
            Log.Info(c.Name, monster.Name + " " + monster.TempId + " strikes back for " + damage + ": " + r.Hp + "/" + r.MaxHp + " left");
            if (r.Hp > 0)
                return;
            Seen(c, Dead(ObjectType.NTYPE_MONSTER, monster.TempId, ObjectType.NTYPE_PLAYER, r.CharId, r.X, r.Z));
            // The revive window names a monster killer by its monster table index (DataManager.GetMonster(uint)).
            XElement row = c.Tables.Rows("monster", "BaseProperty").FirstOrDefault(b => (string)b.Attribute("Name") == monster.Name);
            c.Send(ReliveInfo(ObjectType.NTYPE_MONSTER, row == null ? 0 : (uint)Tables.Int(row, "Index"), string.Empty));
            Log.Info(c.Name, "dies, killed by " + monster.Name + " " + monster.TempId);
        }

        private static MSGS2C_RELIVE_INFO ReliveInfo(ObjectType killerType, uint killer, string killerName)
        {
            MSGS2C_RELIVE_INFO info = new MSGS2C_RELIVE_INFO();
            info.nKillerType = (int)killerType;
            info.nKillerID = killer;
            info.szKillerName = killerName;
            // No revive in place (its gem price is server setup the client has no table of): the one choice is to revive at peace, now.
            info.ucCanCurPosRelive = 0;
            info.ucCanNowRelive = 1;
            return info;
        }

        private static void Relive(Client c, int choice)
        {
            RoleRecord r = c.Role;
            if (r.Hp > 0 || choice != PeaceRelive)
            {
                Log.Info(c.Name, "revive choice " + choice + " refused: " + (r.Hp > 0 ? "alive" : "only the peace revive is offered"));
                return;
            }
            r.Hp = r.MaxHp;
            r.Mp = r.MaxMp;
            c.Save();
            MSGS2C_RELIVE back = new MSGS2C_RELIVE();
            back.nTargType = (int)ObjectType.NTYPE_PLAYER;
            back.nTargetID = (int)r.CharId;
            back.nHP = r.Hp;
            back.nMP = (int)r.Mp;
            Seen(c, back);
            Log.Info(c.Name, "revives with " + r.Hp + " hit points");
        }

        /// <summary>A killed monster drops the first item of the goods table its level allows (Goodlevel), pickable by its killer; the item dropped, or null.</summary>
        private static ItemRecord Drop(Client c, Shape monster)
        {
            XElement goods = c.Tables.Rows("goods", "GoodAttr").FirstOrDefault(g => Tables.Int(g, "Goodlevel") <= monster.Level);
            if (goods == null)
                return null;
            uint id;
            ItemRecord item = new ItemRecord { Name = (string)goods.Attribute("OrigName") };
            lock (drops)
            {
                id = ++lastDrop;
                drops[id] = (item, c.Role.CharId);
            }
            item.Id = id;
            RecordWriter w = new RecordWriter();
            PlayerData.Goods(w, item);
            w.Int(1);                       // who may pick it up: its killer
            w.UInt(c.Role.CharId);
            MSGS2C_ITEMDROPREGION drop = new MSGS2C_ITEMDROPREGION();
            drop.nItemID = (int)id;
            drop.fX = monster.X;
            drop.fZ = monster.Z;
            drop.nAmount = item.Amount;
            drop.data = w.ToArray();
            drop.num = drop.data.Length;
            c.Send(drop);
            Log.Info(c.Name, monster.Name + " " + monster.TempId + " dies and drops " + item.Name + " (drop " + id + ")");
            return item;
        }

        /// <summary>
        /// The client's pickup of drops near its role (Player.TryPickUp, also auto-fight's, which waits
        /// for the drop to go): a drop its role may pick up goes into the bag (Bag.Give) and from the
        /// map (MSGS2C_PICKUP, 20/54 type 6 → OnPickUp).
        /// </summary>
        private static void PickUp(Client c, MSGC2S_PICKUP m)
        {
            foreach (int id in m.nGoodIDArray ?? new int[0])
            {
                (ItemRecord Item, uint Owner) drop;
                lock (drops)
                    if (!drops.TryGetValue((uint)id, out drop) || drop.Owner != c.Role.CharId || !drops.Remove((uint)id))
                    {
                        Log.Info(c.Name, "pickup of drop " + id + " refused: no such drop of the role");
                        continue;
                    }
                if (!Bag.Give(c, drop.Item.Name, drop.Item.Amount))
                {
                    lock (drops)
                        drops[(uint)id] = drop;
                    Log.Info(c.Name, "pickup of drop " + id + " refused: bag full");
                    continue;
                }
                c.Save();
                MSGS2C_PICKUP back = new MSGS2C_PICKUP();
                back.nGoodID = (uint)id;
                back.nAmount = (uint)drop.Item.Amount;
                c.Send(back);
                Log.Info(c.Name, "picks up " + drop.Item.Name + " (drop " + id + ")");
            }
        }

        private static void AddBuff(Client c, int id, int level)
        {
            XElement row = c.Tables.Rows("buff", "Level").FirstOrDefault(l => Tables.Int(l.Parent.Parent, "Id") == id && Tables.Int(l, "Level") == level);
            int ms = row == null ? 0 : Tables.Int(row, "LastTime");
            uint now = (uint)Clock.Unix.ToUnixTimeSeconds();
            BuffRecord b = new BuffRecord { Id = id, Level = level, End = now + (uint)(ms / 1000) };
            lock (buffs)
            {
                List<BuffRecord> list;
                if (!buffs.TryGetValue(c.Role.CharId, out list))
                    buffs[c.Role.CharId] = list = new List<BuffRecord>();
                list.RemoveAll(o => o.Id == id);
                list.Add(b);
            }
            MSGS2C_ADDBUFF m = new MSGS2C_ADDBUFF();
            m.nTragType = (int)ObjectType.NTYPE_PLAYER;
            m.nTragetID = (int)c.Role.CharId;
            m.nBuffID = id;
            m.nBuffLevel = level;
            m.nMultiple = 1;
            m.ulRemain = (ulong)ms;
            Seen(c, m);
            Log.Info(c.Name, "buff " + id + " level " + level + " for " + ms + " ms");
            Task.Delay(ms).ContinueWith(_ => EndBuff(c, b));
        }

        private static void EndBuff(Client c, BuffRecord b)
        {
            lock (buffs)
                if (!buffs.TryGetValue(c.Role.CharId, out List<BuffRecord> list) || !list.Remove(b))
                    return;
            MSGS2C_DELBUFF m = new MSGS2C_DELBUFF();
            m.nTragType = (int)ObjectType.NTYPE_PLAYER;
            m.nTragetID = (int)c.Role.CharId;
            m.nBuffID = b.Id;
            m.nBuffLevel = b.Level;
            Seen(c, m);
            Log.Info(c.Name, "buff " + b.Id + " ends");
        }

        private static void ShowBuffs(Client c)
        {
            List<BuffRecord> list;
            lock (buffs)
                list = buffs.TryGetValue(c.Role.CharId, out List<BuffRecord> l) ? l.ToList() : new List<BuffRecord>();
            // Item_BuffShow counts down from lastTime - begintime: the buff's end, and now.
            uint now = (uint)Clock.Unix.ToUnixTimeSeconds();
            MSGS2C_BUFFSHOW m = new MSGS2C_BUFFSHOW();
            m.buffdatas = list.Select(b => new BuffInfoMsg { id = (uint)b.Id, Level = b.Level, begintime = now, lastTime = (int)b.End, overlay = 1 }).ToArray();
            m.num = m.buffdatas.Length;
            c.Send(m);
            Log.Info(c.Name, "buff list: " + string.Join(", ", list.Select(b => b.Id + " level " + b.Level)));
        }

        private static MSGS2C_SKILLHURTRESULT Hurt(ObjectType casterType, uint caster, ObjectType targetType, uint target, ulong hp, int skill, int level, ulong damage)
        {
            MSGS2C_SKILLHURTRESULT h = new MSGS2C_SKILLHURTRESULT();
            h.nCasterType = (int)casterType;
            h.nCasterID = caster;
            h.nTargetType = (int)targetType;
            h.nTargetID = target;
            h.nFinalHP = hp;
            h.nSkillID = skill;
            h.nSkillLevel = level;
            h.nHpHurt = damage;
            return h;
        }

        private static MSGS2C_ATKDEAD Dead(ObjectType actorType, uint actor, ObjectType targetType, uint target, float x, float z)
        {
            MSGS2C_ATKDEAD d = new MSGS2C_ATKDEAD();
            d.nActorType = (int)actorType;
            d.nActorID = (int)actor;
            d.nTargType = (int)targetType;
            d.nTargetID = (int)target;
            d.nFinalX = x;
            d.nFinalZ = z;
            d.data = new byte[0];
            return d;
        }
    }
}
