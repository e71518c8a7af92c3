// The engine host's part: builds the levels the scripts load by name and plays them from a player's typed lines.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// Register has to run before the first Load, because Load finds the level by name in
// Engine.levels. The lobby is built before any input is read.
Host.Register();
Engine.Load("lobby");
string line;
// Reading stops at the end of input, or once Application.Quit has set Engine.quit.
while (!Engine.quit && (line = Console.ReadLine()) != null)
    Host.Run(line);

public static class Host
{
    public static void Register()
    {
        // A level's place in this array is its index: lobby 0, info 1, oyunSahnesi 2.
        // Application.loadedLevel reports this index and LoadLevel(int) takes it.
        Engine.levels = new (string, Action)[] { ("lobby", Lobby), ("info", Info), ("oyunSahnesi", OyunSahnesi) };
    }

    // OBJECT MESSAGE [OTHER], key KEYCODE, click X Y, wait SECONDS: each runs at least one frame of 1/60 s.
    public static void Run(string line)
    {
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        float x = 0, y = 0;
        // These lines are rejected before any frame runs: a one-word line, a click without two
        // numbers and a wait without one. "click 350" fails because w.Length > 2 must hold before
        // w[2] is read.
        if (w.Length < 2 || w[0] == "click" && !(w.Length > 2 && Number(w[1], out x) && Number(w[2], out y)) || w[0] == "wait" && !Number(w[1], out x))
        {
            Console.WriteLine("not understood: " + line);
            return;
        }
        KeyCode[] keys = null;
        float[] at = null;
        // A wait of x seconds becomes round(x * 60) frames, with at least one, so "wait 4.1" runs
        // 246 frames and "wait 0" runs one.
        int frames = 1;
        // Only the first matching case applies. A key name that does not parse falls through to
        // the object lookup, so "key Foo" looks for an object named key. If OTHER is missing or
        // has no Collider, nothing is sent and nothing is printed, though the frame still runs.
        if (w[0] == "key" && Enum.TryParse(w[1], out KeyCode k)) keys = new[] { k };
        else if (w[0] == "click") at = new[] { x, y };
        else if (w[0] == "wait") frames = Math.Max(1, (int)Math.Round(x * 60));
        else if (Find(w[0]) is not GameObject o) Console.WriteLine("no object " + w[0]);
        else if (w.Length < 3) o.SendMessage(w[1]);
        else if (Find(w[2])?.GetComponent<Collider>() is Collider other) o.SendMessage(w[1], other);
        // Every accepted line advances at least one frame, so a message's effects show within the
        // same command. A quit in the middle of a wait stops the remaining frames.
        for (int i = 0; i < frames && !Engine.quit; i++) Engine.Frame(1 / 60f, keys, at);
    }

    /// <summary>
    /// Searches only the loaded level's objects and returns the first with exactly that name, or
    /// null.
    /// </summary>
    public static GameObject Find(string name) { return Engine.objects.Find(o => o.name == name); }

    /// <summary>
    /// Uses the invariant culture, so "4.1" parses the same under any locale.
    /// </summary>
    static bool Number(string s, out float n) { return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out n); }

    /// <summary>
    /// The GameObject constructor registers the object in Engine.objects. Hiding it while a level
    /// is being built prints nothing.
    /// </summary>
    static GameObject O(string name, bool shown = true)
    {
        var o = new GameObject(name);
        o.SetActive(shown);
        return o;
    }

    /// <summary>
    /// Makes name0 to name(count-1), spaced 4 units apart along x, with only index shown active;
    /// the default -1 shows none. Row("arena", 4, 1) shows arena1 alone and puts arena3 at x = 12.
    /// </summary>
    static GameObject[] Row(string name, int count, int shown = -1)
    {
        var row = Enumerable.Range(0, count).Select(i => O(name + i, i == shown)).ToArray();
        for (int i = 0; i < count; i++) row[i].transform.position = new Vector3(4 * i, 0, 0);
        return row;
    }

    static AudioClip Clip(string name) { return new AudioClip { name = name }; }

    static TextMesh Text(string name) { return O(name).AddComponent<TextMesh>(); }

    static void Lobby()
    {
        var menu = O("menu");
        menu.AddComponent<AudioSource>();
        var m = menu.AddComponent<menuButton>();
        m.arena = Row("arena", 4, 1);
        m.car = Row("car", 5, 1);
        m.mode = Row("mode", 3, 1);
        m.levelMenu = Row("levelMenu", 3);
        m.anaButtonlar = O("anaButtonlar", false);
        m.ustButtonlar = O("ustButtonlar", false);
        m.ready = O("ready", false);
        m.readySilik = O("readySilik", false);
        m.loading = O("loading", false);
        m.ses1 = Clip("ses1");
        var camera = O("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        // The camera's list leaves out car0, so its index 0 is car1 and index 3 is car4.
        camera.AddComponent<CamSmoothFollow>().CarList = m.car.Skip(1).Select(c => c.transform).ToArray();
        O("bord1").AddComponent<bord>().type = 1;
        O("bord2").AddComponent<bord>().type = 2;
        O("logo").AddComponent<Rotate>().speed = new Vector3(0, 30, 0);
    }

    static void Info()
    {
        var i = O("info").AddComponent<info>();
        i.menu = O("menu");
        i.loading = O("loading", false);
    }

    static void OyunSahnesi()
    {
        var s = O("sahne").AddComponent<sahneYarat>();
        s.araba = Row("araba", 5);
        s.parkur = Row("parkur", 4);
        // The track pieces get Colliders so that a line like "araba OnTriggerEnter parkur1" has
        // one to pass.
        foreach (var p in s.parkur) p.AddComponent<Collider>();
        // Find("araba") returns this car object, because the row's objects are named araba0 to
        // araba4.
        var araba = O("araba");
        araba.AddComponent<AudioSource>();
        var g = araba.AddComponent<geriSayim>();
        g.animasyonCamera = O("animasyonCamera");
        g.animasyonCamera.AddComponent<CarCamAround>().target = araba.transform;
        g.arabaCamera = O("arabaCamera", false);
        g.OyunButtonlar = O("OyunButtonlar");
        g.PauseButtonlar = O("PauseButtonlar", false);
        g.arabaSesler = O("arabaSesler");
        g.ustBar = O("ustBar");
        g.finalObje = O("finalObje", false);
        g.best = O("best", false);
        g.loading = O("loading", false);
        g.g = Text("g");
        g.sureYazi = Text("sureYazi");
        g.sureYaziFinal = Text("sureYaziFinal");
        g.ses1 = Clip("ses1");
        g.ses2 = Clip("ses2");
        g.ses3 = Clip("ses3");
        O("finish").AddComponent<Collider>();
        O("fps").AddComponent<fps>().efektler = O("efektler");
        araba.AddComponent<objeTakip>().obje = O("golge");
    }
}
