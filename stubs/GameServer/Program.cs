// Stand-in for the game's login server and gateway: start-up, command-line settings and the console log.
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Threading;

namespace ServerStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Options opts;
            try
            {
                opts = Options.Parse(args);
            }
            catch (ArgumentException e)
            {
                Console.Error.WriteLine(e.Message);
                Console.Error.WriteLine(Options.Usage);
                return 2;
            }
            if (opts.Help)
            {
                Console.WriteLine(Options.Usage);
                return 0;
            }

            Store store = new Store(opts.StatePath);
            MapDefaults map = MapDefaults.Load(opts.DataRoot);
            Tickets tickets = new Tickets();
            Gateway gateway = new Gateway(opts, store, tickets, map);
            LoginServer login = new LoginServer(opts, store, tickets, gateway);
            FileServer files = opts.HttpPort > 0 ? new FileServer(opts.HttpPort, opts.HttpRoot) : null;

            login.Start();
            gateway.Start();
            if (files != null)
                files.Start();
            Log.Info("main", "login server on " + IPAddress.Loopback + ":" + opts.LoginPort + ", gateway on " + IPAddress.Loopback + ":" + opts.GatewayPort
                + (files != null ? ", files on http://" + IPAddress.Loopback + ":" + opts.HttpPort + "/" : string.Empty));

            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) =>
            {
                e.Cancel = true;
                stop.Set();
            };
            AppDomain.CurrentDomain.ProcessExit += (s, e) => stop.Set();
            stop.WaitOne();
            login.Stop();
            gateway.Stop();
            if (files != null)
                files.Stop();
            return 0;
        }
    }

    public class Options
    {
        public int LoginPort = 7100;
        public int GatewayPort = 7101;
        public int HttpPort = 7180;
        public string HttpRoot;
        public string StatePath;
        public string DataRoot;
        public string ZoneName = "Local";
        public int ZoneId = 1;
        public int MaxUsers = 1000;
        public bool Help;

        public const string Usage =
            "GameServer [--login-port N] [--gateway-port N] [--http-port N (0: off)] [--http-root DIR]\n" +
            "           [--state FILE.json] [--data DIR (the client's data files: mapconfig, loadset)]\n" +
            "           [--zone-id N] [--zone-name NAME] [--max-users N]\n" +
            "           [--clock TIME (UTC, e.g. 2026-01-05T12:00:00 or 12:00 today: the server's clock starts there)]";

        public static Options Parse(string[] args)
        {
            Options o = new Options();
            for (int i = 0; i < args.Length; i++)
            {
                string a = args[i];
                if (a == "-h" || a == "--help")
                {
                    o.Help = true;
                    continue;
                }
                string value = null;
                int eq = a.IndexOf('=');
                if (a.StartsWith("--", StringComparison.Ordinal) && eq > 0)
                {
                    value = a.Substring(eq + 1);
                    a = a.Substring(0, eq);
                }
                else if (i + 1 < args.Length)
                    value = args[++i];
                if (value == null)
                    throw new ArgumentException("missing value for " + a);
                switch (a)
                {
                    case "--login-port": o.LoginPort = Port(a, value, false); break;
                    case "--gateway-port": o.GatewayPort = Port(a, value, false); break;
                    case "--http-port": o.HttpPort = Port(a, value, true); break;
                    case "--http-root": o.HttpRoot = value; break;
                    case "--state": o.StatePath = value; break;
                    case "--data": o.DataRoot = value; break;
                    case "--zone-id": o.ZoneId = Number(a, value); break;
                    case "--zone-name": o.ZoneName = value; break;
                    case "--max-users": o.MaxUsers = Number(a, value); break;
                    case "--clock": Clock.Offset = Time(a, value) - DateTime.UtcNow; break;
                    default: throw new ArgumentException("unknown option " + a);
                }
            }
            return o;
        }

        private static int Number(string name, string value)
        {
            int n;
            if (!int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out n))
                throw new ArgumentException(name + ": not a number: " + value);
            return n;
        }

        private static DateTime Time(string name, string value)
        {
            DateTime t;
            if (!DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out t))
                throw new ArgumentException(name + ": not a time: " + value);
            return t;
        }

        private static int Port(string name, string value, bool zeroOk)
        {
            int n = Number(name, value);
            if (n < (zeroOk ? 0 : 1) || n > 65535)
                throw new ArgumentException(name + ": not a port: " + value);
            return n;
        }
    }

    public static class Log
    {
        private static readonly object sync = new object();

        public static void Info(string who, string text)
        {
            lock (sync)
                Console.WriteLine(Clock.Now.ToString("HH:mm:ss.fff", CultureInfo.InvariantCulture) + " [" + who + "] " + text);
        }
    }
}
