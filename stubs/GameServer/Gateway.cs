// Stand-in for the game's login server and gateway: the gateway (logon, XOR key, role list, create, delete, enter the map, pings).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace ServerStandIn
{
    /// <summary>
    /// The gateway (protocol.md §3 steps 7-14): RC5 from the client until its logon, the
    /// LoginGatewayOK key in plaintext, the client's plaintext echo, then XOR4 both ways.
    /// </summary>
    public class Gateway
    {
        /// <summary>Wait after the echo before the first XOR frame: the client switches to XOR
        /// right after it has sent the echo (NetManager.LS_OnGatewayOk).</summary>
        private const int EchoDelayMs = 100;
        /// <summary>Role name field width (CheckNameSelectUserCmd.name, SelectUserInfo.CharName).</summary>
        private const int NameBytes = 32;
        /// <summary>Every how many pings one is logged (the client pings every 2 s).</summary>
        private const int PingsLogged = 30;

        // CheckNameSelectUserCmd.err_code as NetManager.GS_OnSelectUserCMD reads it: for a role
        // being created (type 1) 1 shows tip 100019 and 2 shows tip 100016 (the tip the create
        // window itself shows for a name with blocked words) and both reset the create window;
        // 11 and 12 show the same tips for other checks. The create window shows 100015 for an
        // empty name, 100016 for blocked words, 100017 for too long and 100018 for special
        // characters, so 100019, the next one, is the tip for a name already in use.
        private const byte NameOk = 0;
        private const byte NameTaken = 1;
        private const byte NameInvalid = 2;
        private const byte OtherNameTaken = 11;
        private const byte OtherNameInvalid = 12;

        private readonly Options opts;
        private readonly Store store;
        private readonly Tickets tickets;
        private readonly MapDefaults map;
        private readonly Tables tables;
        private TcpListener listener;
        private int online;

        public Gateway(Options opts, Store store, Tickets tickets, MapDefaults map)
        {
            this.opts = opts;
            this.store = store;
            this.tickets = tickets;
            this.map = map;
            tables = new Tables(opts.DataRoot);
        }

        /// <summary>The zone this gateway serves, as the login server lists it. Its state follows
        /// the number of players on the gateway; mark 2 makes it the client's default choice.</summary>
        public ServerInfo Zone(int gameType)
        {
            ServerInfo z = new ServerInfo();
            z.zoneid = opts.ZoneId;
            z.zoneindex = opts.ZoneId;
            z.gametype = gameType;
            int n = Volatile.Read(ref online);
            z.state = (int)(n >= opts.MaxUsers ? ESERVERSTATE.ESERVER_FULL : n == 0 ? ESERVERSTATE.ESERVER_IDLE : ESERVERSTATE.ESERVER_GOOD);
            z.showindex = opts.ZoneId;
            z.szName = opts.ZoneName;
            z.mark = 2;
            z.sign = 0;
            return z;
        }

        public void Start()
        {
            listener = Wire.Listen(opts.GatewayPort, "gw", Serve);
        }

        public void Stop()
        {
            listener.Stop();
        }

        private class Session
        {
            public Wire Wire;
            public uint AccountId;
            public int ZoneId;
            public string ReservedName;
            public uint ReservedId;
            public RoleRecord Entered;
            public bool TimeSent;
            public int Pings;
            public Client Client;
        }

        private void Serve(TcpClient c, string name)
        {
            Log.Info(name, "connected from " + c.Client.RemoteEndPoint);
            Session s = new Session();
            bool counted = false;
            using (Wire wire = new Wire(c, name))
            {
                s.Wire = wire;
                try
                {
                    if (Logon(s))
                    {
                        Interlocked.Increment(ref online);
                        counted = true;
                        s.Client = new Client { Wire = wire, AccountId = s.AccountId, Store = store, Tables = tables, ServerName = id => id == opts.ZoneId ? Zone(0).szName : string.Empty };
                        SendRoleList(s);
                        byte[] body;
                        while ((body = wire.ReadFrame()) != null)
                            Handle(s, body);
                    }
                }
                catch (Exception e) when (e is IOException || e is InvalidDataException || e is SocketException || e is ObjectDisposedException)
                {
                    Log.Info(name, "dropped: " + e.Message);
                }
            }
            if (counted)
                Interlocked.Decrement(ref online);
            if (s.Client != null)
                Systems.Left(s.Client);
            store.DropReservation(s.ReservedName, s.ReservedId);
            Log.Info(name, "closed");
        }

        /// <summary>
        /// Version and logon (RC5), the key in plaintext, the plaintext echo; then XOR4 both ways.
        /// False when the client left or was refused.
        /// </summary>
        private bool Logon(Session s)
        {
            Wire wire = s.Wire;
            wire.Receive = Cipher.Rc5;
            wire.Send = Cipher.Plain;
            while (true)
            {
                byte[] body = wire.ReadFrame();
                if (body == null)
                    return false;
                byte cmd = body[0], param = body[1];
                if (cmd == (byte)LOGONPROTOCOLCMD.LOGON_PROTOCMD && param == (byte)LOGONPROTOCOLPARAMETER.USER_VER_VERSION_PARA)
                {
                    Log.Info(wire.Name, "client scene version " + MySerializer.Deserialize<UserVerifyVerCmd>(body).version);
                    continue;
                }
                if (cmd != (byte)LOGONPROTOCOLCMD.LOGON_PROTOCMD || param != (byte)LOGONPROTOCOLPARAMETER.USER_LOGIN_OK_PASSWORD_PARA)
                {
                    Log.Info(wire.Name, "ignored " + cmd + "/" + param + " before the logon");
                    continue;
                }
                PasswdLogonUserCmd logon = MySerializer.Deserialize<PasswdLogonUserCmd>(body);
                int zone;
                if (!tickets.Take(logon.loginTempID, logon.dwUserID, out zone) || store.GetAccount(logon.dwUserID) == null)
                {
                    Log.Info(wire.Name, "logon of account " + logon.dwUserID + " with unknown pass " + logon.loginTempID);
                    LoginServer.SendFailed(wire, LOGIN_RETURN.LOGIN_RETURN_TIMEOUT);
                    return false;
                }
                s.AccountId = logon.dwUserID;
                s.ZoneId = zone;
                break;
            }

            LoginGatewayOK ok = new LoginGatewayOK();
            byte[] random = RandomNumberGenerator.GetBytes(256 + 5);
            ok.msgOffset = BitConverter.ToUInt32(random, 256) & 0x00FFFFFF;
            ok.keyOffset = (byte)(random[260] % 253);
            Buffer.BlockCopy(random, 0, ok.key, 0, 256);
            uint key = BitConverter.ToUInt32(ok.key, ok.keyOffset);
            wire.SendMessage(ok);
            Log.Info(wire.Name, "account " + s.AccountId + " logged on; key offset " + ok.keyOffset + ", message offset " + ok.msgOffset);

            wire.Receive = Cipher.Plain;
            byte[] echo = wire.ReadFrame();
            if (echo == null)
                return false;
            LoginGatewayOK back = MySerializer.Deserialize<LoginGatewayOK>(echo);
            if (echo[0] != ok.byCmd || echo[1] != ok.byParam || back.keyOffset != ok.keyOffset || back.msgOffset != ok.msgOffset)
                throw new InvalidDataException(wire.Name + ": the echo is not the LoginGatewayOK sent (" + echo[0] + "/" + echo[1] + ")");
            wire.XorKey = key;
            wire.Receive = Cipher.Xor4;
            Thread.Sleep(EchoDelayMs);
            wire.Send = Cipher.Xor4;
            return true;
        }

        private void Handle(Session s, byte[] body)
        {
            byte cmd = body[0], param = body[1];
            if (cmd == 0 && param == 0)
                return; // the client's keepalive echo
            if (cmd == (byte)SMSGSELECTCMD.SELECT_PROTOCMD)
            {
                HandleSelect(s, param, body);
                return;
            }
            if (cmd == (byte)TIMER_USERCMD._TIMER_USERCMD)
            {
                HandleTime(s, param, body);
                return;
            }
            if (cmd == (byte)LOGIC2C2_SubCmds.MSGC2LOGIC)
            {
                if (s.Client != null && Systems.Dispatch(s.Client, body))
                    return;
                // byType right after the 14-byte MSGC2LOGIC head.
                string type = body.Length > 14 ? " type " + body[14] : string.Empty;
                Log.Info(s.Wire.Name, "logic message " + cmd + "/" + param + type + " (" + body.Length + " bytes), not answered");
                return;
            }
            Log.Info(s.Wire.Name, "ignored " + cmd + "/" + param + " (" + body.Length + " bytes)");
        }

        private void HandleSelect(Session s, byte param, byte[] body)
        {
            if (param == (byte)NULLPARAMETER.USERDATA_CHECKNAME)
                CheckName(s, MySerializer.Deserialize<CheckNameSelectUserCmd>(body));
            else if (param == (byte)SERVERRETURNINFO_SELECTPARA.CREATE_SELECT_PARA)
                Create(s, MySerializer.Deserialize<CreateSelectUserCmd>(body));
            else if (param == (byte)LOGINSELECTPARAMETER.USER_SELECTOK_PARA)
                Enter(s, MySerializer.Deserialize<LoginSelectUserCmd>(body).charNo);
            else if (param == new stLabelDeleteCharSelectUserCmd().byParam)
                Delete(s, MySerializer.Deserialize<stLabelDeleteCharSelectUserCmd>(body).charid);
            else if (param == (byte)LOGINSELECTPARAMETER.USER_DELETESELECT_PARA)
                Delete(s, MySerializer.Deserialize<DeleteSelectUserCmd>(body).charNo);
            else
                Log.Info(s.Wire.Name, "ignored select message 24/" + param + " (" + body.Length + " bytes)");
        }

        private void SendRoleList(Session s)
        {
            List<RoleRecord> roles = store.GetRoles(s.AccountId);
            UserInfoUserCmd list = new UserInfoUserCmd();
            list.charInfo = new SelectUserInfo[Store.MaxRoles];
            for (int i = 0; i < Store.MaxRoles; i++)
                list.charInfo[i] = PlayerData.Slot(i < roles.Count ? roles[i] : null);
            list.disable_createrole = 0;
            Log.Info(s.Wire.Name, "role list of account " + s.AccountId + ": " + roles.Count + " role(s)");
            s.Wire.SendMessage(list);
        }

        private static bool ValidName(string name)
        {
            return !string.IsNullOrWhiteSpace(name) && CONST.MyEncoding.GetByteCount(name) < NameBytes;
        }

        private void CheckName(Session s, CheckNameSelectUserCmd m)
        {
            bool creating = m.type == 1;
            CheckNameSelectUserCmd r = new CheckNameSelectUserCmd();
            r.type = m.type;
            r.name = m.name;
            if (!ValidName(m.name))
                r.err_code = creating ? NameInvalid : OtherNameInvalid;
            else if (creating && s.ReservedName == m.name)
                r.id = s.ReservedId;
            else
            {
                uint id = store.ReserveName(m.name);
                if (id == 0)
                    r.err_code = creating ? NameTaken : OtherNameTaken;
                else if (!creating)
                {
                    // Only a name check for a new role keeps the name.
                    store.DropReservation(m.name, id);
                    r.id = m.id;
                }
                else
                {
                    store.DropReservation(s.ReservedName, s.ReservedId);
                    s.ReservedName = m.name;
                    s.ReservedId = id;
                    r.id = id;
                }
            }
            Log.Info(s.Wire.Name, "name check '" + m.name + "' (type " + m.type + "): err " + r.err_code + ", id " + r.id);
            s.Wire.SendMessage(r);
        }

        private void Create(Session s, CreateSelectUserCmd m)
        {
            RoleRecord role = new RoleRecord
            {
                CharId = m.roleid,
                Name = m.szRoleName ?? string.Empty,
                Occupation = (byte)m.nOccupation,
                Gender = (byte)m.nSex,
                Head = m.nHead,
                Stature = m.nStature,
                Country = m.btCountry,
                Constellation = (byte)m.nConstellation,
                Level = 1,
                ZoneId = s.ZoneId,
                MapId = map.MapId,
                MapResId = map.MapResId,
                RegionId = map.RegionId,
                X = map.X,
                Z = map.Z,
                Speed = NewRole.Speed,
                ActionSpeed = NewRole.ActionSpeed,
                Hp = NewRole.Hp,
                MaxHp = NewRole.Hp,
                Mp = NewRole.Mp,
                MaxMp = NewRole.Mp,
                CreateTime = (uint)Clock.Unix.ToUnixTimeSeconds(),
            };
            RoleRecord made = ValidName(role.Name) ? store.AddRole(s.AccountId, role) : null;
            if (made == null)
            {
                bool full = store.RoleCount(s.AccountId) >= Store.MaxRoles;
                Log.Info(s.Wire.Name, "create '" + role.Name + "' refused" + (full ? ": no free slot" : ": name taken or invalid"));
                CheckNameSelectUserCmd r = new CheckNameSelectUserCmd();
                r.type = 1;
                r.name = role.Name;
                r.err_code = ValidName(role.Name) && !full ? NameTaken : NameInvalid;
                s.Wire.SendMessage(r);
                return;
            }
            if (s.ReservedName == made.Name)
            {
                s.ReservedName = null;
                s.ReservedId = 0;
            }
            Log.Info(s.Wire.Name, "created role " + made.CharId + " '" + made.Name + "' occupation " + made.Occupation + " sex " + made.Gender + " on map " + made.MapId);
            SendRoleList(s);
        }

        private void Delete(Session s, uint charId)
        {
            bool done = store.DeleteRole(s.AccountId, charId);
            Log.Info(s.Wire.Name, "delete role " + charId + (done ? ": done" : ": not a role of account " + s.AccountId));
            SendRoleList(s);
        }

        private void Enter(Session s, uint charId)
        {
            RoleRecord role = store.GetRole(s.AccountId, charId);
            if (role == null)
            {
                Log.Info(s.Wire.Name, "enter with role " + charId + " that account " + s.AccountId + " does not have");
                LoginServer.SendFailed(s.Wire, LOGIN_RETURN.LOGIN_RETURN_USERDATANOEXIST);
                return;
            }
            s.Entered = role;
            s.Wire.SendMessage(PlayerData.Answer(role, tables));

            // The game time goes before the region-enter reply: the client checks its activities against it
            // as soon as the map has loaded (SceneManager's SCENE_MAP, ActiveManager.StartCheck).
            if (!s.TimeSent)
            {
                GameTimeTimerUserCmd time = new GameTimeTimerUserCmd();
                time.qwGameTime = (ulong)Clock.Unix.ToUnixTimeMilliseconds();
                time.dwTempID = 0;
                s.Wire.SendMessage(time);
                s.TimeSent = true;
                Log.Info(s.Wire.Name, "game time " + Clock.UtcNow.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + " UTC sent");
            }

            s.Wire.SendMessage(PlayerData.RegionEnter(role, role.MapId == map.MapId ? map.Usage : 0, 1));
            Log.Info(s.Wire.Name, "role " + role.CharId + " '" + role.Name + "' enters map " + role.MapId + " (resource " + role.MapResId + ") at " + role.X + "," + role.Z);

            s.Client.Role = role;
            Systems.Entered(s.Client);
        }

        private void HandleTime(Session s, byte param, byte[] body)
        {
            stPingTimeTimerUserCmd ping = new stPingTimeTimerUserCmd();
            if (param == ping.byParam)
            {
                // The client sends its server clock and takes the difference to the time in the
                // answer as its ping, so the answer carries the client's own time back.
                ping.dwTime = MySerializer.Deserialize<stPingTimeTimerUserCmd>(body).dwTime;
                s.Wire.SendMessage(ping);
                // The client pings every 2 s: the first one and then one a minute go to the log.
                if (s.Pings++ % PingsLogged == 0)
                    Log.Info(s.Wire.Name, "ping " + s.Pings + " (client time " + ping.dwTime + ") answered");
                return;
            }
            Log.Info(s.Wire.Name, "time message 2/" + param + " (" + body.Length + " bytes), not answered");
        }
    }

    /// <summary>
    /// The values a new role starts with where the client's data has no table for them: its move
    /// speed is the client's own default (ShapObject.m_fSpeed), its action speed 1, hit and
    /// mana points a plain 100, and 40 slots in its bag.
    /// </summary>
    public static class NewRole
    {
        public const float Speed = 6000f;
        public const float ActionSpeed = 1f;
        public const ulong Hp = 100;
        public const uint Mp = 100;
        public const int BagSize = 40;
    }
}
