using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.ExceptionServices;
using System.Threading;
using UnityEngine;

/// <summary>One peer: a world composed by the player's own scene code (hosting the named scripts, as
/// the player's arguments do), run on its own thread.</summary>
public sealed class Peer : IDisposable
{
    readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
    public World World { get; private set; }

    public Peer(params string[] hosted)
    {
        new Thread(() => { foreach (Action a in work.GetConsumingEnumerable()) a(); }) { IsBackground = true }.Start();
        Run(() =>
        {
            World = new World();
            World.Bind();
            // The same random items each run, for the cells that the tests use.
            UnityEngine.Random.seed = 1;
            Scenes.Register(World, hosted);
            World.LoadLevelNow(0);
        });
        Step(2);
    }

    public T Get<T>(Func<T> f)
    {
        T result = default;
        Submit(() => result = f()).Wait();
        return result;
    }

    /// <summary>Runs an action on this peer's thread; Wait() rethrows what it threw.</summary>
    public Pending Submit(Action a)
    {
        var p = new Pending();
        work.Add(() =>
        {
            try { World?.Bind(); a(); }
            catch (Exception e) { p.Error = ExceptionDispatchInfo.Capture(e); }
            p.Done.Set();
        });
        return p;
    }

    public sealed class Pending
    {
        public readonly ManualResetEventSlim Done = new ManualResetEventSlim();
        public ExceptionDispatchInfo Error;
        public void Wait() { Done.Wait(); Error?.Throw(); }
    }

    public void Run(Action a) => Get(() => { a(); return 0; });
    public void Step(int frames = 1) => Run(() => { for (int i = 0; i < frames; i++) World.Step(); });

    /// <summary>Move, press, one frame, release, one frame.</summary>
    public void Click(float x, float y, int button = 0) => Run(() =>
    {
        World.Input.MoveMouse(x, y);
        World.Input.Press(button);
        World.Step();
        World.Input.Release(button);
        World.Step();
    });

    public void Hover(float x, float y) => Run(() => { World.Input.MoveMouse(x, y); World.Step(); });
    public void Key(KeyCode key) => Run(() => { World.Input.TapKey(key); World.Step(); });

    /// <summary>Clicks a GUI control drawn in the last frame (GUI y runs from the top).</summary>
    public void ClickGui(Func<GUIControl, bool> which)
    {
        Rect r = Get(() => World.GuiControls.First(which).rect);
        Click(r.x + r.width / 2, Get(() => Screen.height) - (r.y + r.height / 2));
    }

    public bool Drawn(Func<GUIControl, bool> which) => Get(() => World.GuiControls.Any(which));

    /// <summary>Steps until the condition holds, failing after the given number of frames.</summary>
    public void Until(Func<bool> condition, int frames = 3000)
    {
        for (int i = 0; i < frames; i++)
        {
            if (Get(condition)) return;
            Step();
        }
        throw new TimeoutException("condition not reached");
    }

    /// <summary>Where the main camera shows a world point, in pixels from the bottom left.</summary>
    public Vector2 ScreenOf(Vector3 world) => Get(() =>
    {
        Camera cam = Camera.main;
        Vector3 local = Quaternion.Inverse(cam.transform.rotation) * (world - cam.transform.position);
        Rect r = cam.pixelRect;
        float tan = (float)Math.Tan(cam.fieldOfView * Math.PI / 360);
        return new Vector2(r.x + (local.x / local.z / (tan * r.width / r.height) + 1) / 2 * r.width,
                           r.y + (local.y / local.z / tan + 1) / 2 * r.height);
    });

    public void ClickAt(Vector3 world, int button = 0) { Vector2 s = ScreenOf(world); Click(s.x, s.y, button); }
    public void HoverAt(Vector3 world) { Vector2 s = ScreenOf(world); Hover(s.x, s.y); }

    /// <summary>The world position of tile "k h" (its collider's centre).</summary>
    public Vector3 TileAt(int k, int h) => Get(() => GameObject.Find(k + " " + h).transform.GetChild(0).position);

    public void Dispose()
    {
        Run(() => World.Shutdown());
        work.CompleteAdding();
    }

    public static int FreePort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    /// <summary>Clicks the 3D menu text of that name, on its page's camera pose.</summary>
    public void ClickText(string name, string tag = "Main")
    {
        var t = Scenes.MenuTexts.First(m => m.name == name && m.tag == tag);
        Click(t.x, t.y);
    }

    /// <summary>Opens a menu page from the main page and waits for its camera move to end.</summary>
    public void OpenPage(string name)
    {
        ClickText(name);
        Step(60);
    }

    /// <summary>Hosts a game alone in level 1, with the mouse at the screen's centre.</summary>
    public static Peer HostAlone(params string[] hosted)
    {
        var p = new Peer(hosted);
        p.EnterGame(true, FreePort());
        p.Hover(512, 384);
        return p;
    }

    /// <summary>Loads level 1 as the menu would, with this peer hosting or joining on the port,
    /// the password typed into the page's password field.</summary>
    public void EnterGame(bool host, int port, string password = "")
    {
        if (host) OpenPage("Create");
        else
        {
            OpenPage("Join");
            ClickGui(c => c.kind == "TextField");
            Run(() => World.Input.Type("127.0.0.1"));
            Step();
        }
        if (password != "")
        {
            // The password field is the page's lowest text field.
            ClickGui(c => c.kind == "TextField" && c.rect.y > 400);
            Run(() => World.Input.Type(password));
            Step();
        }
        if (host) ClickText("CreateGame", "Create");
        else ClickText("JoinGame", "Join");
        // The menu always offers port 25005; tests move the game to a free port.
        Run(() => GameObject.Find("IPPort").GetComponent<IPPort>().SetPort(port.ToString()));
    }
}

/// <summary>A host and a joiner, each on its own thread, joined in a running match.</summary>
public sealed class Match : IDisposable
{
    public readonly Peer Host, Join;

    public Match(params string[] hosted)
    {
        Host = new Peer(hosted);
        Join = new Peer(hosted);
        int port = Peer.FreePort();
        Host.EnterGame(true, port);
        Host.Step();
        Join.EnterGame(false, port);
        Until(() => Started(Host) && Started(Join));
    }

    static bool Started(Peer p) => p.Get(() => GameObject.Find("LoadingScreen") == null && GameObject.FindGameObjectsWithTag("PlayerOne").Length == 3 && GameObject.FindGameObjectsWithTag("PlayerTwo").Length == 3);

    /// <summary>Steps both peers (each on its thread) until the condition holds.</summary>
    public void Until(Func<bool> condition, int frames = 3000)
    {
        for (int i = 0; i < frames; i++)
        {
            if (condition()) return;
            Both(1);
        }
        throw new TimeoutException("condition not reached");
    }

    public void Both(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Peer.Pending host = Host.Submit(() => Host.World.Step());
            Join.Step();
            host.Wait();
        }
    }

    public void Dispose() { Host.Dispose(); Join.Dispose(); }
}

/// <summary>Lookups into a peer's scene, for use on that peer's thread.</summary>
public static class Game
{
    public static TileInfo Info(int k, int h) => GameObject.Find(k + " " + h).transform.GetChild(0).GetComponent<TileInfo>();
    public static GameObject[] Units(string tag) => GameObject.FindGameObjectsWithTag(tag);
    public static UnitBaseClass At(string tag, int k, int h) =>
        Units(tag).Select(u => u.GetComponent<UnitBaseClass>()).Single(u => u.locationX == k && u.locationY == h);
    public static (int, int) Where(GameObject unit) => (unit.GetComponent<UnitBaseClass>().locationX, unit.GetComponent<UnitBaseClass>().locationY);
    public static Vector3 Body(UnitBaseClass u) => u.transform.position + Vector3.up;
    public static UnitList Tribe() => GameObject.Find("MapGenerator").GetComponent<UnitList>();
    public static UnitBaseClass Member(int i) => Tribe().tribeMembers[i].GetComponent<UnitBaseClass>();
    public static ResourcesScript Stock() => GameObject.Find("MapGenerator").GetComponent<ResourcesScript>();
    public static AudioClip Playing(UnitBaseClass u) => u.audio.isPlaying ? u.audio.clip : null;

    /// <summary>Makes a unit of this peer's side at a cell, with the calls the game uses when a
    /// unit is recruited or upgraded.</summary>
    public static T Make<T>(string prefab, int k, int h) where T : UnitBaseClass
    {
        var go = (GameObject)Network.Instantiate(Resources.Load(prefab), Vector3.zero, Quaternion.identity, 0);
        var unit = go.GetComponent<T>();
        unit.SetTeam();
        unit.Spawn(k, h);
        Tribe().AddMember(go);
        return unit;
    }
}
