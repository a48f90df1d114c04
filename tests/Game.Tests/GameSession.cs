using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

/// <summary>
/// The game as a person runs it, for the tests: the server stand-in and the player as child processes on
/// free loopback ports, over a copy of the data files pointed at those ports.
/// </summary>
public sealed class GameSession : IDisposable
{
    readonly string dir = Path.Combine(Path.GetTempPath(), "game-session-" + Guid.NewGuid().ToString("N"));
    Process server;
    readonly string serverArgs;
    readonly StringBuilder serverLog = new StringBuilder();
    public string Data { get { return Path.Combine(dir, "data"); } }

    /// <summary>The server's clock at start when a test gives none: 03:00 UTC of the day the tests began, an hour when no
    /// timed event of activities.xml runs on any weekday; the seeds' times follow it.</summary>
    public static readonly DateTimeOffset Clock = new DateTimeOffset(DateTime.UtcNow.Date.AddHours(3));

    /// <param name="clock">the server's clock at start (its --clock: a UTC time), or null for <see cref="Clock"/></param>
    public GameSession(string stateJson = null, string clock = null)
    {
        int login = FreePort(), gateway = FreePort(), http = FreePort();
        CopyDirectory(Path.Combine(AppContext.BaseDirectory, "StreamingAssets"), Data);
        foreach (string file in new[] { "AppConfig.unity3d", "BaseConfig.unity3d", "web/AppConfig.xml" })
        {
            string path = Path.Combine(Data, file);
            string text = File.ReadAllText(path).Replace("7100", login.ToString()).Replace("7180", http.ToString());
            // MyFile passes a file through only when its DES decrypt fails: keep the length off a multiple of 8.
            if (Encoding.UTF8.GetByteCount(text) % 8 == 0) text += " ";
            File.WriteAllText(path, text);
        }
        string state = Path.Combine(dir, "server.json");
        if (stateJson != null) File.WriteAllText(state, stateJson);
        serverArgs = "--login-port " + login + " --gateway-port " + gateway + " --http-port " + http
            + " --data \"" + Data + "\" --http-root \"" + Path.Combine(Data, "web") + "\" --state \"" + state + "\" --clock " + (clock ?? Clock.ToString("s"));
        StartServer();
    }

    void StartServer()
    {
        int started = Count(ServerLog, "login server on");
        server = Start("GameServer.dll", serverArgs);
        server.OutputDataReceived += (s, e) => { lock (serverLog) serverLog.AppendLine(e.Data); };
        server.BeginOutputReadLine();
        for (int i = 0; i < 100 && Count(ServerLog, "login server on") == started; i++) Thread.Sleep(100);
    }

    /// <summary>Kills the server (its connections drop) and starts it again on the same ports and state.</summary>
    public void RestartServer()
    {
        server.Kill(true);
        server.WaitForExit();
        StartServer();
    }

    public static int Count(string text, string part)
    {
        return text.Split(part).Length - 1;
    }

    public string ServerLog { get { lock (serverLog) return serverLog.ToString(); } }

    /// <summary>Feeds the commands to a player and returns all it printed. Each of <paramref name="then"/> runs once
    /// the player has done the commands before it (it is waiting for input), gets what it printed so far and
    /// returns the next commands. <paramref name="speed"/> is the player's game seconds per real second.</summary>
    public string Play(string commands, float speed = 1, params Func<string, string>[] then)
    {
        using (PlayerRun player = StartPlayer(speed))
        {
            string sofar = "";
            foreach (Func<string, string> next in then)
            {
                sofar += player.Run(commands);
                commands = next(sofar);
            }
            return sofar + player.Quit(commands);
        }
    }

    /// <summary>Starts a player that keeps running between commands; <paramref name="persistent"/> names its own
    /// PlayerPrefs folder, so that a second player does not remember the first one's account.</summary>
    public PlayerRun StartPlayer(float speed = 1, string persistent = "persistent")
    {
        return new PlayerRun(Start("Player.dll", "--speed " + speed.ToString(System.Globalization.CultureInfo.InvariantCulture)
            + " --data \"" + Data + "\" --persistent \"" + Path.Combine(dir, persistent) + "\""));
    }

    /// <summary>One running player: commands typed in, what it printed for them read back.</summary>
    public sealed class PlayerRun : IDisposable
    {
        readonly Process process;
        readonly StringBuilder output = new StringBuilder();
        int marks;

        public PlayerRun(Process process)
        {
            this.process = process;
            process.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
            process.BeginOutputReadLine();
        }

        /// <summary>Types the commands and returns what the player printed from then until it has done them.</summary>
        public string Run(string commands)
        {
            int from;
            lock (output) from = output.Length;
            string marker = "> wait 0.0000" + (++marks) + "\n";
            process.StandardInput.Write(commands.Replace("\r", "") + "\n" + marker.Substring(2));
            process.StandardInput.Flush();
            for (int i = 0; i < 3000 && !process.HasExited; i++)
            {
                lock (output)
                    if (output.ToString(from, output.Length - from).Replace("\r", "").Contains(marker))
                        break;
                Thread.Sleep(100);
            }
            lock (output) return output.ToString(from, output.Length - from);
        }

        /// <summary>Types the last commands and quit, and returns what the player printed for them.</summary>
        public string Quit(string commands = "")
        {
            int from;
            lock (output) from = output.Length;
            process.StandardInput.Write(commands.Replace("\r", "") + "\nquit\n");
            process.StandardInput.Close();
            if (!process.WaitForExit(300000)) process.Kill(true);
            process.WaitForExit();
            lock (output) return output.ToString(from, output.Length - from);
        }

        public void Dispose()
        {
            if (!process.HasExited) process.Kill(true);
            process.WaitForExit();
        }
    }

    static Process Start(string dll, string args)
    {
        var info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, dll) + "\" " + args)
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            UseShellExecute = false,
        };
        return Process.Start(info);
    }

    static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    static void CopyDirectory(string from, string to)
    {
        Directory.CreateDirectory(to);
        foreach (string file in Directory.GetFiles(from)) File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
        foreach (string sub in Directory.GetDirectories(from)) CopyDirectory(sub, Path.Combine(to, Path.GetFileName(sub)));
    }

    public void Dispose()
    {
        if (!server.HasExited) server.Kill(true);
        server.WaitForExit();
        try { Directory.Delete(dir, true); } catch (IOException) { }
    }
}
