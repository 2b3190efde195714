/*
 * Test harness for the game. Each Game points the http_proxy variable at a time service, clears
 * the temp save folder, optionally writes a save file, captures console output and boots the host
 * in scene 0. Static helpers build saves for the current check-in week, step engine frames, and
 * wait on network-driven conditions for up to 20 seconds. Three time endpoints are made once per
 * process: the stub server, a closed port and one whose clock reads zero. Tests run one at a time
 * because they share static state: the environment, console, save path and GameManager.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the host in scene 0 with a fresh save folder and the time server, or none.</summary>
public sealed class Game
{
    public static readonly string Server = "http://" + TimeServer.Start(0).LocalEndpoint;
    public static readonly string Nobody = ClosedPort();
    /// <summary>A time service whose clock stands at 1970-01-01.</summary>
    public static readonly string Stale = Answering("0=0");
    public readonly StringWriter Log = new StringWriter();
    public readonly string SavePath;

    /// <summary>
    /// Binding port 0 takes a free port, and stopping at once leaves nothing listening at the
    /// returned URL.
    /// </summary>
    static string ClosedPort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        string url = "http://" + listener.LocalEndpoint;
        listener.Stop();
        return url;
    }

    /// <summary>
    /// The request is never parsed: every chunk read on a connection gets the same fixed reply, and
    /// the connection stays open.
    /// </summary>
    static string Answering(string body)
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\n\r\n" + body);
        Task.Run(async () =>
        {
            while (true)
            {
                TcpClient client = await listener.AcceptTcpClientAsync();
                _ = Task.Run(async () =>
                {
                    using NetworkStream stream = client.GetStream();
                    var buffer = new byte[4096];
                    while (await stream.ReadAsync(buffer) > 0) await stream.WriteAsync(reply);
                });
            }
        });
        return "http://" + listener.LocalEndpoint;
    }

    public Game(string timeService, Save save = null)
    {
        // The game reaches its time service through this proxy setting, and the stub server
        // accepts proxy-form GET lines.
        Environment.SetEnvironmentVariable("http_proxy", timeService);
        Application.persistentDataPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "game-tests")).FullName;
        SavePath = Application.persistentDataPath + "/gamesave12.save";
        // The file is deleted first so no earlier test's save carries over; with no save given,
        // the game starts without one.
        File.Delete(SavePath);
        if (save != null) File.WriteAllText(SavePath, JsonUtility.ToJson(save));
        Console.SetOut(Log);
        Assert.Empty(Engine.Errors);
        Host.Boot();
    }

    /// <summary>
    /// Makes Monday 0 and Sunday 6: Monday (1) gives (1+6)%7 = 0, and Sunday (0) gives 6.
    /// </summary>
    public static int Today => ((int)DateTime.Now.DayOfWeek + 6) % 7;
    /// <summary>
    /// Days 0–4 give 200 coins, day 5 gives 300 and day 6 gives 400.
    /// </summary>
    public static int DayCoins(int day) => day < 5 ? 200 : day == 5 ? 300 : 400;

    /// <summary>The check-in's week key: this week's Saturday (Sunday counts in the week before), weeks back.</summary>
    public static string WeekKey(int weeksBack)
    {
        // On a Wednesday (3), offset 6 gives now + 3 days, which is Saturday. On Sunday (0),
        // offset -1 gives yesterday's Saturday.
        int offset = DateTime.Now.DayOfWeek == DayOfWeek.Sunday ? -1 : 6;
        return DateTime.Now.AddDays(offset - 7 * weeksBack - (int)DateTime.Now.DayOfWeek).ToShortDateString();
    }

    /// <summary>A save in this week with the days before today checked.</summary>
    public static Save ThisWeek(int streak = 0)
    {
        var save = new Save { name = "Bob", TodayDate = WeekKey(0), TotalCheckInDays = streak };
        // Marks days 0 to Today−1 as checked, so on a Monday none are.
        for (int i = 0; i < Today; i++) save.SignInStatus[i] = true;
        return save;
    }
    public static GameManager Gm => GameManager.gameManager;
    public Save Saved => JsonUtility.FromJson<Save>(File.ReadAllText(SavePath));
    public static T Get<T>(string name) => Host.Find(name).GetComponent<T>();
    public static GameObject Obj(string name) => Host.Find(name);

    public string Run(params string[] lines)
    {
        var output = new StringWriter();
        foreach (string line in lines) Host.Run(line, output);
        return output.ToString();
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame();
    }

    /// <summary>Steps frames until the condition holds, for what waits on a reply from the network.</summary>
    public static void Until(Func<bool> condition)
    {
        var deadline = DateTime.Now.AddSeconds(20);
        // The 2 ms sleep between frames lets network tasks finish. The final assert fails the test
        // if the deadline passed first.
        while (!condition() && DateTime.Now < deadline) { Engine.Frame(); Thread.Sleep(2); }
        Assert.True(condition());
    }

    /// <summary>Menu with the check-in loaded from the time server.</summary>
    public static Game Menu(Save save = null)
    {
        var game = new Game(Server, save);
        Until(() => !Get<DailyCheckIn>("Canvas").NeedsLoading && Gm.TimeVerified);
        Frames(1);
        return game;
    }

    /// <summary>Scene 1 with the given save, after its first frames.</summary>
    public static Game Match(Save save = null)
    {
        var game = new Game(Server, save ?? new Save { name = "Bob" });
        Engine.Load(1);
        Frames(2);
        return game;
    }
}
