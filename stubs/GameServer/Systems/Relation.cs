// Stand-in for the game's server: friends and the block list (MSGC2S_NRELATION, 21/63), answered with MSGS2C_NRELATION (20/63) as NetManager.OnSocial reads them.
using System.Collections.Generic;
using System.Linq;

namespace ServerStandIn
{
    /// <summary>
    /// A friend request is kept on the asked role (FriendAsks) and forwarded to it when online
    /// (type 1); its answer drops the request (9) and, when accepted, puts each role on the other's
    /// friend list (2, to both). Blocking a role takes it off the friend lists and puts it on the
    /// block list (2); removing sends 3. On entering, the role gets its friends with the waiting
    /// requests (7, a request marked by its applytime) and its block list. The recommend list is
    /// the other roles online that are neither friends nor blocked. A friend offline shows when it
    /// left (RoleRecord.LeftAt); its friends online are told when it leaves. The approval setting
    /// (type 7) flips and is kept on the role (its flag also goes with the guild summary on entering).
    /// Intimacy between two roles is kept on both (Intimacy, by the other's id): asked (19) it is
    /// sent back; a gift of flowers (20) adds the intimacy table's Flower AddValue a flower to both.
    /// </summary>
    public class Relation : GameSystem
    {
        private const int Friend = (int)E_NRELATION_TYPE.NRELATION_FRIEND;
        private const int Black = (int)E_NRELATION_TYPE.NRELATION_BLACK;

        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_NRELATION_ADD>();
                yield return Of<MSGC2S_NRELATION_ADD_REPLY>();
                yield return Of<MSGC2S_NRELATION_DEL>();
                yield return Of<MSGC2S_NRELATION_FRIENDS_RECOMMENDREQ>();
                yield return Of<MSGC2S_NRELATION_FRIENDS_SEARCH>();
                yield return Of<MSGC2S_NRELATION_FRIEND_APPLYALLOWED>();
                yield return Of<MSGC2S_NRELATION_INTIMACY>();
                yield return Of<MSGC2S_NRELATION_FLOWER_ADD_INTIMACY>();
            }
        }

        public override void Entered(Client c)
        {
            RoleRecord r = c.Role;
            List<FriendInfo> friends = Infos(c, r.Friends);
            foreach (FriendInfo ask in Infos(c, r.FriendAsks))
            {
                ask.applytime = 1;
                friends.Add(ask);
            }
            c.Send(List(Friend, friends));
            c.Send(List(Black, Infos(c, r.Blacks)));
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            RoleRecord me = c.Role;
            switch (type)
            {
                case 1:
                    {
                        MSGC2S_NRELATION_ADD m = MySerializer.Deserialize<MSGC2S_NRELATION_ADD>(body);
                        string name = (m.szName ?? string.Empty).TrimEnd('\0');
                        RoleRecord other = c.Store.FindRole(r => r.Name == name);
                        if (other == null || other == me)
                        {
                            Log.Info(c.Name, "relation " + m.nType + " to '" + name + "': no such other role");
                            return;
                        }
                        if (m.nType == Friend)
                        {
                            if (me.Friends.Contains(other.CharId) || other.FriendAsks.Contains(me.CharId))
                                return;
                            other.FriendAsks.Add(me.CharId);
                            c.Save();
                            Client there = Online(other.CharId);
                            if (there != null)
                            {
                                MSGS2C_NRELATION_ADD_FORWARD ask = new MSGS2C_NRELATION_ADD_FORWARD();
                                ask.nType = Friend;
                                ask.data = Recommend(me);
                                there.Send(ask);
                            }
                            Log.Info(c.Name, "friend request from '" + me.Name + "' to '" + other.Name + "'" + (there == null ? " (kept, offline)" : ""));
                        }
                        else if (m.nType == Black)
                        {
                            if (me.Blacks.Contains(other.CharId))
                                return;
                            Unfriend(c, me, other);
                            me.Blacks.Add(other.CharId);
                            c.Save();
                            c.Send(Added(Black, other));
                            Log.Info(c.Name, "'" + me.Name + "' blocks '" + other.Name + "'");
                        }
                        break;
                    }
                case 2:
                    {
                        MSGC2S_NRELATION_ADD_REPLY m = MySerializer.Deserialize<MSGC2S_NRELATION_ADD_REPLY>(body);
                        List<uint> asks = m.id == 0 ? me.FriendAsks.ToList() : me.FriendAsks.Where(id => id == m.id).ToList();
                        foreach (uint id in asks)
                        {
                            me.FriendAsks.Remove(id);
                            MSGS2C_NRELATION_FRIENDAPPLYREMOVE done = new MSGS2C_NRELATION_FRIENDAPPLYREMOVE();
                            done.id = id;
                            c.Send(done);
                            RoleRecord other = c.Store.FindRole(r => r.CharId == id);
                            if (m.nOpt != 1 || other == null || me.Friends.Contains(id))
                                continue;
                            me.Friends.Add(id);
                            other.Friends.Add(me.CharId);
                            c.Send(Added(Friend, other));
                            Client there = Online(id);
                            if (there != null)
                                there.Send(Added(Friend, me));
                            Log.Info(c.Name, "'" + me.Name + "' and '" + other.Name + "' are friends");
                        }
                        c.Save();
                        break;
                    }
                case 3:
                    {
                        MSGC2S_NRELATION_DEL m = MySerializer.Deserialize<MSGC2S_NRELATION_DEL>(body);
                        if (m.nType == Friend)
                        {
                            RoleRecord other = c.Store.FindRole(r => r.CharId == m.id);
                            if (other != null)
                                Unfriend(c, me, other);
                        }
                        else if (m.nType == Black)
                        {
                            // id 0: the block list's "remove all".
                            foreach (uint id in me.Blacks.Where(id => m.id == 0 || id == m.id).ToList())
                            {
                                me.Blacks.Remove(id);
                                c.Send(Removed(Black, id));
                                Log.Info(c.Name, "'" + me.Name + "' unblocks role " + id);
                            }
                        }
                        c.Save();
                        break;
                    }
                case 4:
                    {
                        MSGS2C_NRELATION_RECOMMENDLIST list = new MSGS2C_NRELATION_RECOMMENDLIST();
                        list.data = Systems.Others(c).Select(o => o.Role)
                            .Where(r => !me.Friends.Contains(r.CharId) && !me.Blacks.Contains(r.CharId))
                            .Select(Recommend).ToArray();
                        list.num = list.data.Length;
                        c.Send(list);
                        Log.Info(c.Name, "friend recommendations for '" + me.Name + "': " + list.num);
                        break;
                    }
                case 8:
                    {
                        MSGC2S_NRELATION_FRIENDS_SEARCH m = MySerializer.Deserialize<MSGC2S_NRELATION_FRIENDS_SEARCH>(body);
                        string name = (m.name ?? string.Empty).TrimEnd('\0');
                        RoleRecord found = c.Store.FindRole(r => r.Name == name);
                        // The search answer's class has no public constructor: the client only reads it.
                        MSGS2C_NRELATION_FRIENDS_SEARCH answer = (MSGS2C_NRELATION_FRIENDS_SEARCH)System.Activator.CreateInstance(typeof(MSGS2C_NRELATION_FRIENDS_SEARCH), true);
                        answer.serchData = found == null ? new FriendRecommendInfo { szCharName = string.Empty } : Recommend(found);
                        c.Send(answer);
                        Log.Info(c.Name, "friend search '" + name + "': " + (found == null ? "none" : "role " + found.CharId));
                        break;
                    }
                case 7:
                    me.FriendNeedCensor = !me.FriendNeedCensor;
                    c.Save();
                    c.Send(new MSGS2C_NRELATION_FRIEND_APPLYALLOWED { allowedflag = me.FriendNeedCensor ? 0u : 1u });
                    Log.Info(c.Name, "friend requests need approval: " + me.FriendNeedCensor);
                    break;
                case 19:
                    {
                        uint id = MySerializer.Deserialize<MSGC2S_NRELATION_INTIMACY>(body).nID;
                        c.Send(new MSGS2C_NRELATION_INTIMACY { nID = id, nIntimacyValue = me.Intimacy.GetValueOrDefault(id) });
                        Log.Info(c.Name, "intimacy with " + id + ": " + me.Intimacy.GetValueOrDefault(id));
                        break;
                    }
                case 20:
                    {
                        MSGC2S_NRELATION_FLOWER_ADD_INTIMACY m = MySerializer.Deserialize<MSGC2S_NRELATION_FLOWER_ADD_INTIMACY>(body);
                        System.Xml.Linq.XElement flower = c.Tables.Row("intimacy", "Flower", "GoodsIndex", m.nGoodsIndex);
                        RoleRecord other = c.Store.FindRole(r => r.CharId == m.nFriendID);
                        if (flower == null || other == null || !me.Friends.Contains(other.CharId) || m.nCount <= 0
                            || !Bag.TakeByIndex(c, m.nGoodsIndex, m.nCount))
                        {
                            Log.Info(c.Name, "flowers " + m.nGoodsIndex + " x" + m.nCount + " to " + m.nFriendID + ": refused");
                            return;
                        }
                        int value = me.Intimacy.GetValueOrDefault(other.CharId) + Tables.Int(flower, "AddValue") * m.nCount;
                        me.Intimacy[other.CharId] = value;
                        other.Intimacy[me.CharId] = value;
                        c.Save();
                        c.Send(new MSGS2C_NRELATION_UPDATE_INTIMACY { nFriendID = other.CharId, nValue = value, nAddType = 1, nFlowerIndex = m.nGoodsIndex });
                        Client there = Online(other.CharId);
                        if (there != null)
                            there.Send(new MSGS2C_NRELATION_UPDATE_INTIMACY { nFriendID = me.CharId, nValue = value, nAddType = 1, nFlowerIndex = m.nGoodsIndex });
                        Log.Info(c.Name, "'" + me.Name + "' gives " + m.nCount + " flower(s) to '" + other.Name + "': intimacy " + value);
                        break;
                    }
            }
        }

        /// <summary>A role leaving: its friends online get its offline time (MSGS2C_NRELATION_UPDATE, 20/63 → UpdateSocialInfo).</summary>
        public override void Left(Client c)
        {
            MSGS2C_NRELATION_UPDATE u = new MSGS2C_NRELATION_UPDATE();
            u.id = c.Role.CharId;
            u.level = (uint)c.Role.Level;
            u.offtime = (uint)Clock.Unix.ToUnixTimeSeconds();
            u.mapid = (uint)c.Role.MapId;
            foreach (Client there in c.Role.Friends.Select(Online).Where(o => o != null))
                there.Send(u);
        }

        /// <summary>The client of that role when it is online, else null.</summary>
        internal static Client Online(uint charId)
        {
            lock (Systems.Online)
                return Systems.Online.FirstOrDefault(o => o.Role.CharId == charId);
        }

        /// <summary>Takes each role off the other's friend list, telling both (when online).</summary>
        private static void Unfriend(Client c, RoleRecord me, RoleRecord other)
        {
            if (!me.Friends.Remove(other.CharId))
                return;
            other.Friends.Remove(me.CharId);
            c.Send(Removed(Friend, other.CharId));
            Client there = Online(other.CharId);
            if (there != null)
                there.Send(Removed(Friend, me.CharId));
            Log.Info(c.Name, "'" + me.Name + "' and '" + other.Name + "' are no longer friends");
        }

        private static List<FriendInfo> Infos(Client c, List<uint> ids)
        {
            return ids.Select(id => c.Store.FindRole(r => r.CharId == id)).Where(r => r != null).Select(Info).ToList();
        }

        private static FriendInfo Info(RoleRecord r)
        {
            FriendInfo f = new FriendInfo();
            f.id = r.CharId;
            f.szName = r.Name;
            f.level = (uint)r.Level;
            f.occupation = r.Occupation;
            f.occStage = r.OccStage;
            f.headid = r.Head;
            f.mapid = (uint)r.MapId;
            f.OffLineTime = Online(r.CharId) == null ? r.LeftAt : 0;
            return f;
        }

        private static FriendRecommendInfo Recommend(RoleRecord r)
        {
            FriendRecommendInfo f = new FriendRecommendInfo();
            f.charid = r.CharId;
            f.level = (uint)r.Level;
            f.occ = r.Occupation;
            f.occStage = r.OccStage;
            f.faceid = r.Head;
            f.szCharName = r.Name;
            return f;
        }

        private static MSGS2C_NRELATION_LIST List(int type, List<FriendInfo> infos)
        {
            MSGS2C_NRELATION_LIST list = new MSGS2C_NRELATION_LIST();
            list.nType = type;
            list.data = infos.ToArray();
            list.num = list.data.Length;
            return list;
        }

        private static MSGS2C_NRELATION_ADD Added(int type, RoleRecord r)
        {
            MSGS2C_NRELATION_ADD add = new MSGS2C_NRELATION_ADD();
            add.nType = type;
            add.data = Info(r);
            return add;
        }

        private static MSGS2C_NRELATION_REMOVE Removed(int type, uint id)
        {
            MSGS2C_NRELATION_REMOVE rm = new MSGS2C_NRELATION_REMOVE();
            rm.nType = type;
            rm.id = id;
            return rm;
        }
    }
}
