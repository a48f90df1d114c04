// Stand-in for the game's login server and gateway: the login server (register, log in, server list, pick a server).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;

namespace ServerStandIn
{
    /// <summary>
    /// The passes the login server hands out when a server is picked (ReturnLoginOKCmd) and the
    /// gateway takes back (PasswdLogonUserCmd): loginTempID -> account and zone. A pass is used
    /// once and lapses after five minutes.
    /// </summary>
    public class Tickets
    {
        private class Ticket
        {
            public uint AccountId;
            public int ZoneId;
            public DateTime Until;
        }

        private readonly object sync = new object();
        private readonly Dictionary<uint, Ticket> tickets = new Dictionary<uint, Ticket>();

        public uint Issue(uint accountId, int zoneId)
        {
            lock (sync)
            {
                uint id;
                do
                    id = BitConverter.ToUInt32(RandomNumberGenerator.GetBytes(4), 0);
                while (id == 0 || tickets.ContainsKey(id));
                tickets[id] = new Ticket { AccountId = accountId, ZoneId = zoneId, Until = Clock.UtcNow.AddMinutes(5) };
                return id;
            }
        }

        /// <summary>Takes the pass; false when it is unknown, lapsed or for another account.</summary>
        public bool Take(uint loginTempId, uint accountId, out int zoneId)
        {
            lock (sync)
            {
                zoneId = 0;
                Ticket t;
                if (!tickets.TryGetValue(loginTempId, out t))
                    return false;
                tickets.Remove(loginTempId);
                if (t.AccountId != accountId || t.Until < Clock.UtcNow)
                    return false;
                zoneId = t.ZoneId;
                return true;
            }
        }
    }

    /// <summary>
    /// The login server: RC5 both ways for the whole session (protocol.md §1.3, §3 steps 2-6).
    /// </summary>
    public class LoginServer
    {
        private readonly Options opts;
        private readonly Store store;
        private readonly Tickets tickets;
        private readonly Gateway gateway;
        private TcpListener listener;

        public LoginServer(Options opts, Store store, Tickets tickets, Gateway gateway)
        {
            this.opts = opts;
            this.store = store;
            this.tickets = tickets;
            this.gateway = gateway;
        }

        public void Start()
        {
            listener = Wire.Listen(opts.LoginPort, "login", Serve);
        }

        public void Stop()
        {
            listener.Stop();
        }

        private void Serve(TcpClient c, string name)
        {
            Log.Info(name, "connected from " + c.Client.RemoteEndPoint);
            using (Wire wire = new Wire(c, name))
            {
                Session s = new Session { Wire = wire };
                try
                {
                    byte[] body;
                    while ((body = wire.ReadFrame()) != null)
                        Handle(s, body);
                }
                catch (Exception e) when (e is IOException || e is InvalidDataException || e is SocketException || e is ObjectDisposedException)
                {
                    Log.Info(name, "dropped: " + e.Message);
                }
            }
            Log.Info(name, "closed");
        }

        private class Session
        {
            public Wire Wire;
            public Account Account;
            public int GameType;
        }

        private void Handle(Session s, byte[] body)
        {
            byte cmd = body[0], param = body[1];
            if (cmd == 0 && param == 0)
                return; // the client's keepalive echo
            if (cmd != (byte)LOGONPROTOCOLCMD.LOGON_PROTOCMD)
            {
                Log.Info(s.Wire.Name, "ignored " + cmd + "/" + param + " (" + body.Length + " bytes)");
                return;
            }
            switch ((LOGONPROTOCOLPARAMETER)param)
            {
                case LOGONPROTOCOLPARAMETER.USER_VER_VERSION_PARA:
                    {
                        UserVerifyVerCmd m = MySerializer.Deserialize<UserVerifyVerCmd>(body);
                        Log.Info(s.Wire.Name, "client version " + m.version);
                        break;
                    }
                case LOGONPROTOCOLPARAMETER.USER_QUICK_REGISTER:
                    {
                        UserLoginRegisterCmd m = MySerializer.Deserialize<UserLoginRegisterCmd>(body);
                        Register(s, m.pstrName, m.pstrPassword);
                        break;
                    }
                case LOGONPROTOCOLPARAMETER.USER_LOGIN_PARA_IN_LOGIN:
                    {
                        UserLoginInLoginCmd m = MySerializer.Deserialize<UserLoginInLoginCmd>(body);
                        Login(s, m.pstrName, m.pstrPassword, m.gmaetype);
                        break;
                    }
                case LOGONPROTOCOLPARAMETER.USER_LOGINNEW_PARA_IN_LOGIN:
                    {
                        UserLoginnewInLoginCmd m = MySerializer.Deserialize<UserLoginnewInLoginCmd>(body);
                        Login(s, m.pstrName, m.pstrPassword, m.gmaetype);
                        break;
                    }
                case LOGONPROTOCOLPARAMETER.SELECTSERVER_PARA:
                    {
                        SelectServerQuestCmd m = MySerializer.Deserialize<SelectServerQuestCmd>(body);
                        SelectServer(s, m);
                        break;
                    }
                default:
                    Log.Info(s.Wire.Name, "ignored 104/" + param + " (" + body.Length + " bytes)");
                    break;
            }
        }

        private void Register(Session s, string name, string password)
        {
            UserRegisterResultCmd r = new UserRegisterResultCmd();
            if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(password))
                r.result = (int)REGTYPE.EREGISTER_RESULT_FAILD;
            else if (store.AddAccount(name, password) == null)
                r.result = (int)REGTYPE.EREGISTER_RESULT_REPEAT;
            else
                r.result = (int)REGTYPE.EREGISTER_RESULT_SUCESS;
            Log.Info(s.Wire.Name, "register '" + name + "': " + (REGTYPE)r.result);
            s.Wire.SendMessage(r);
        }

        private void Login(Session s, string name, string password, int gameType)
        {
            Account acc = store.FindAccount(name ?? string.Empty);
            LOGIN_RETURN fail = LOGIN_RETURN.LOGIN_RETURN_UNKNOWN;
            if (acc == null)
                fail = LOGIN_RETURN.LOGIN_RETURN_USERDATANOEXIST;
            else if (acc.Password != (password ?? string.Empty))
                // The client's login-fail switch (NetManager.On_LS_Login_Fail) has no case for
                // PASSWORDERROR; CHANGEPASSWORD is its password case, the one that shows a tip.
                fail = LOGIN_RETURN.LOGIN_RETURN_CHANGEPASSWORD;
            if (fail != LOGIN_RETURN.LOGIN_RETURN_UNKNOWN)
            {
                Log.Info(s.Wire.Name, "login '" + name + "' refused: " + fail);
                SendFailed(s.Wire, fail);
                return;
            }
            s.Account = acc;
            s.GameType = gameType;
            LoginReturnServerListCmd list = new LoginReturnServerListCmd();
            list.accid = acc.Id;
            list.data = new ServerInfo[] { gateway.Zone(gameType) };
            list.num = list.data.Length;
            Log.Info(s.Wire.Name, "login '" + name + "' ok: account " + acc.Id + ", " + list.num + " zone(s)");
            s.Wire.SendMessage(list);
            // The account's roles on each listed zone (LoginInfo.AddUserInfo): the server list's
            // "my servers" category shows the zones where it is above 0.
            List<RoleRecord> roles = store.GetRoles(acc.Id);
            foreach (ServerInfo zone in list.data)
            {
                UpdateLoginUserInfo info = new UpdateLoginUserInfo();
                info.serverid = zone.zoneid;
                info.usernum = roles.FindAll(r => r.ZoneId == zone.zoneid).Count;
                s.Wire.SendMessage(info);
            }
        }

        private void SelectServer(Session s, SelectServerQuestCmd m)
        {
            if (s.Account == null || m.accid != s.Account.Id)
            {
                Log.Info(s.Wire.Name, "select server by account " + m.accid + " that has not logged in on this socket");
                SendFailed(s.Wire, LOGIN_RETURN.LOGIN_RETURN_USERDATANOEXIST);
                return;
            }
            if (m.zoneid != opts.ZoneId || m.zoneindex != opts.ZoneId)
            {
                Log.Info(s.Wire.Name, "select server: no zone " + m.zoneid + "/" + m.zoneindex);
                SendFailed(s.Wire, LOGIN_RETURN.LOGIN_RETURN_GATEWAYNOTAVAILABLE);
                return;
            }
            ReturnLoginOKCmd ok = new ReturnLoginOKCmd();
            ok.dwUserID = s.Account.Id;
            ok.loginTempID = tickets.Issue(s.Account.Id, m.zoneid);
            ok.pstrIP = IPAddress.Loopback.ToString();
            ok.wdPort = (ushort)opts.GatewayPort;
            Log.Info(s.Wire.Name, "account " + s.Account.Id + " to zone " + m.zoneid + ": gateway " + ok.pstrIP + ":" + ok.wdPort + ", pass " + ok.loginTempID);
            s.Wire.SendMessage(ok);
        }

        public static void SendFailed(Wire wire, LOGIN_RETURN code)
        {
            ServerReturnLoginFailedCmd f = new ServerReturnLoginFailedCmd();
            f.byReturnCode = (byte)code;
            f.data = new byte[0];
            f.size = 0;
            wire.SendMessage(f);
        }
    }
}
