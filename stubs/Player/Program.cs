// Stand-in for the Unity player (the host program): sets the engine's folders, creates the start object,
// runs frames and takes typed commands (dump, click, type, call, touch, wait, quit) from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;

/// <summary>
/// Starts the game without a Unity player. Options come from argument pairs (--data, --persistent,
/// --start, --speed), and any other option throws. Start creates the persistent folder, passes the
/// folders to Application, adds the start class from the Game assembly to a new object and runs one
/// frame. RunCommands then reads standard input line by line, echoing each command and printing its
/// error rather than stopping, until quit or the end of input; it then calls Host.ApplicationQuit
/// and returns 0. Click, touch, type and call run a frame after acting. Wait runs at least one
/// frame for the game time given and sleeps to pace those frames to real time unless speed is 0 or
/// below.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        var opts = Options.Parse(args);
        var player = new GamePlayer(opts);
        player.Start();
        return player.RunCommands(Console.In, Console.Out);
    }
}

public class Options
{
    public string StreamingAssets = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
    public string Persistent = Path.Combine(AppContext.BaseDirectory, "persistent");
    public string StartClass = "GameApp";
    /// <summary>Game seconds per real second while waiting; 0 runs frames as fast as they go.</summary>
    public float Speed = 1f;

    public static Options Parse(string[] args)
    {
        var o = new Options();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
                case "--data": o.StreamingAssets = Path.GetFullPath(args[i + 1]); break;
                case "--persistent": o.Persistent = Path.GetFullPath(args[i + 1]); break;
                case "--start": o.StartClass = args[i + 1]; break;
                case "--speed": o.Speed = float.Parse(args[i + 1], CultureInfo.InvariantCulture); break;
                default: throw new ArgumentException("unknown option " + args[i]);
            }
        }
        return o;
    }
}

public class GamePlayer
{
    readonly Options opts;
    public GameObject StartObject { get; private set; }

    public GamePlayer(Options opts) { this.opts = opts; }

    public void Start()
    {
        Directory.CreateDirectory(opts.Persistent);
        Application.SetFolders(opts.StreamingAssets, opts.Persistent, AppContext.BaseDirectory, Path.Combine(opts.StreamingAssets, "Resources"));
        Type start = Type.GetType(opts.StartClass + ", Game", true);
        StartObject = new GameObject(opts.StartClass);
        StartObject.AddComponent(start);
        Host.RunFrame();
    }

    /// <summary>Runs frames for that much game time, paced to real time by the speed option.</summary>
    public void Wait(float seconds)
    {
        int frames = Mathf.Max(1, Mathf.RoundToInt(seconds / Host.FrameStep));
        var clock = System.Diagnostics.Stopwatch.StartNew();
        for (int i = 1; i <= frames; i++)
        {
            Host.RunFrame();
            if (opts.Speed > 0)
            {
                int due = (int)(i * Host.FrameStep / opts.Speed * 1000) - (int)clock.ElapsedMilliseconds;
                if (due > 0) Thread.Sleep(due);
            }
        }
    }

    public int RunCommands(TextReader input, TextWriter output)
    {
        string line;
        while ((line = input.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            output.WriteLine("> " + line);
            try
            {
                if (!Execute(line, output)) break;
            }
            catch (Exception e)
            {
                output.WriteLine("error: " + (e is TargetInvocationException && e.InnerException != null ? e.InnerException : e));
            }
            output.Flush();
        }
        Host.ApplicationQuit();
        return 0;
    }

    public bool Execute(string line, TextWriter output)
    {
        string[] parts = line.Split(new[] { ' ' }, 2);
        string rest = parts.Length > 1 ? parts[1].Trim() : "";
        switch (parts[0])
        {
            case "quit": return false;
            case "wait": Wait(float.Parse(rest, CultureInfo.InvariantCulture)); break;
            case "dump": output.Write(Dump(rest.Length > 0 ? rest : "_UIRoot")); break;
            case "click":
                {
                    // click <path> [x y]: a tap on the object, at that screen point when given.
                    string[] a = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (a.Length >= 3) UICamera.Click(Find(a[0]), new Vector2(Number(a[1]), Number(a[2])));
                    else UICamera.Click(Find(rest));
                    Host.RunFrame();
                    break;
                }
            case "touch":
                {
                    // touch <x> <y> <x2> <y2> <seconds>: a finger down at x y, moved to x2 y2 and held there that long, then lifted.
                    float[] a = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(Number).ToArray();
                    if (a.Length != 5) throw new ArgumentException("touch <x> <y> <x2> <y2> <seconds>");
                    Input.SetTouches(new Touch { fingerId = 0, position = new Vector2(a[0], a[1]), phase = TouchPhase.Began });
                    Host.RunFrame();
                    Input.SetTouches(new Touch { fingerId = 0, position = new Vector2(a[2], a[3]), phase = TouchPhase.Moved });
                    Wait(a[4]);
                    Input.SetTouches(new Touch { fingerId = 0, position = new Vector2(a[2], a[3]), phase = TouchPhase.Ended });
                    Host.RunFrame();
                    Input.SetTouches();
                    Host.RunFrame();
                    break;
                }
            case "type":
                {
                    string[] a = rest.Split(new[] { ' ' }, 2);
                    UIInput input = Find(a[0]).GetComponent<UIInput>();
                    if (input == null) throw new InvalidOperationException(a[0] + " has no UIInput");
                    input.Submit(a.Length > 1 ? a[1] : "");
                    Host.RunFrame();
                    break;
                }
            case "call": Call(rest, output); Host.RunFrame(); break;
            default: output.WriteLine("unknown command: " + parts[0]); break;
        }
        return true;
    }

    public static GameObject Find(string path)
    {
        GameObject go = GameObject.Find(path);
        if (go == null) throw new InvalidOperationException("no active object at " + path);
        return go;
    }

    void Call(string rest, TextWriter output)
    {
        string[] a = rest.Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
        if (a.Length < 3) throw new ArgumentException("call <path> <Component> <Method> [args]");
        GameObject go = Find(a[0]);
        Component comp = go.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == a[1]);
        if (comp == null) throw new InvalidOperationException(a[0] + " has no " + a[1]);
        string[] args = a.Length > 3 ? a[3].Split(' ') : new string[0];
        MethodInfo m = comp.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .FirstOrDefault(x => x.Name == a[2] && x.GetParameters().Length == args.Length);
        if (m == null && args.Length > 1)
        {
            // One argument with spaces in it, e.g. a button named "Btn_ allDischarge".
            args = new[] { a[3] };
            m = comp.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(x => x.Name == a[2] && x.GetParameters().Length == 1);
        }
        if (m == null) throw new MissingMethodException(a[1], a[2]);
        object[] values = m.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
        object result = m.Invoke(comp, values);
        if (m.ReturnType != typeof(void)) output.WriteLine("= " + result);
    }

    static float Number(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    static object Convert(string s, Type t)
    {
        if (t == typeof(string)) return s;
        if (t.IsEnum) return Enum.Parse(t, s);
        if (t == typeof(GameObject)) return Find(s);
        if (typeof(Component).IsAssignableFrom(t)) return Find(s).GetComponent(t);
        if (t == typeof(Vector3)) { float[] v = s.Split(',').Select(Number).ToArray(); return new Vector3(v[0], v[1], v[2]); }
        return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
    }

    /// <summary>The active objects under the path, indented, with each widget's state.</summary>
    public static string Dump(string path)
    {
        var sb = new StringBuilder();
        Dump(Find(path).transform, 0, sb);
        return sb.ToString();
    }

    static void Dump(Transform t, int depth, StringBuilder sb)
    {
        if (!t.gameObject.activeSelf) return;
        sb.Append(' ', depth * 2).Append(t.name);
        foreach (Component c in t.gameObject.GetComponents<Component>())
        {
            string state = Describe(c);
            if (state != null) sb.Append("  [").Append(state).Append(']');
        }
        sb.AppendLine();
        for (int i = 0; i < t.childCount; i++) Dump(t.GetChild(i), depth + 1, sb);
    }

    static string Describe(Component c)
    {
        switch (c)
        {
            case UIInput input: return "input \"" + input.value + "\"";
            case UILabel label: return "label \"" + label.text + "\"";
            case UISprite sprite: return "sprite " + sprite.spriteName;
            case UIToggle toggle: return "toggle " + (toggle.value ? "on" : "off");
            case UISlider slider: return "slider " + slider.value.ToString("0.##", CultureInfo.InvariantCulture);
            case UIProgressBar bar: return "progress " + bar.value.ToString("0.##", CultureInfo.InvariantCulture);
            case UIButton button: return button.isEnabled ? "button" : "button disabled";
            case UITexture tex: return "texture";
            case HUDText hud: return hud.isVisible ? "hud \"" + string.Join("\" \"", hud.entries.Select(e => e.text)) + "\"" : null;
            default: return null;
        }
    }
}
