/*
 * Plays the example's levels end to end. Each test calls Play, which registers the levels, resets
 * Time.timeScale and Engine.quit, points Console at a fresh StringWriter and loads a level; the
 * test then feeds Host.Run the lines a player would type. Assertions read the printed transcript,
 * which objects are active, and fields of the scripts. PlayerPrefs, the Engine and the scripts'
 * static fields keep their values from one test to the next, so tests run one at a time and
 * several set the saved values they rely on first.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each job of shared/JOBS.md, played on the example's own levels with a player's input lines.
public class JobTests
{
    /// <summary>
    /// Replaced by every Play, so Printed holds only what was written since the latest Play, even
    /// within one test.
    /// </summary>
    StringWriter output;

    string Printed { get { return output.ToString(); } }

    void Play(string level)
    {
        Host.Register();
        Time.timeScale = 1;
        Engine.quit = false;
        output = new StringWriter();
        Console.SetOut(output);
        Engine.Load(level);
        // Runs one frame, so every script's first Update, due coroutine steps and OnGUI have run
        // before the test looks.
        Run("wait 0");
    }

    static void Run(params string[] lines)
    {
        foreach (var line in lines) Host.Run(line);
    }

    /// <summary>
    /// Host.Find gives null for an unknown name, so a misspelt name throws here rather than reading
    /// as hidden.
    /// </summary>
    static bool Shown(string name) { return Host.Find(name).active; }

    static bool[] Row(string name, int count) { return Enumerable.Range(0, count).Select(i => Shown(name + i)).ToArray(); }

    /// <summary>
    /// The lone car object named araba holds geriSayim; the row objects araba0 to araba4 do not.
    /// </summary>
    static geriSayim Race() { return Host.Find("araba").GetComponent<geriSayim>(); }

    static string Text(string name) { return Host.Find(name).GetComponent<TextMesh>().text; }

    /// <summary>
    /// Checks that the camera is distance away horizontally (within 0.3), at the given height
    /// (within 0.1) and turned about y to face the target. The last Assert.Equal takes an int, so
    /// both angles are compared rounded to one decimal place.
    /// </summary>
    static void Circles(Transform camera, Vector3 target, float distance, float height)
    {
        var d = target - camera.position;
        Assert.Equal(distance, Math.Sqrt(d.x * d.x + d.z * d.z), 0.3);
        Assert.Equal(height, camera.position.y, 0.1);
        Assert.Equal(Math.Atan2(d.x, d.z) * Mathf.Rad2Deg, camera.eulerAngles.y, 1);
    }

    [Fact]
    public void LobbyArrowsCycleBothWaysShowingOnlyTheChoice()
    {
        Play("lobby");
        // Each of these lines is malformed for Host.Run: a single word, a single word, a click
        // with one number and a wait with no number. Splitting the transcript on the phrase gives
        // one piece more than its count.
        Run("menu", "key", "click 350", "wait x");
        Assert.Equal(4, Printed.Split("not understood").Length - 1);
        Run("menu arenaYukariOk");
        Assert.Equal(3, menuButton.arenaSira);
        Run("menu arenaAsagiOk", "menu arenaAsagiOk");
        Assert.Equal(new[] { false, false, true, false }, Row("arena", 4));
        Run("menu carYukariOk");
        Assert.Equal(4, menuButton.carSira);
        Run("menu carAsagiOk", "menu carAsagiOk");
        Assert.Equal(new[] { false, false, true, false, false }, Row("car", 5));
        Assert.True(Shown("ready"));
        Run("menu modeYukariOk");
        Assert.Equal(new[] { false, false, true }, Row("mode", 3));
        Assert.True(Shown("readySilik") && !Shown("ready"));
        Run("menu modeAsagiOk");
        Assert.True(Shown("mode1") && Shown("ready") && !Shown("readySilik"));
        // Eight arrow messages were sent (1 + 2 + 1 + 2 + 1 + 1), and each played ses1 once.
        Assert.Equal(8, Printed.Split("sound ses1").Length - 1);
    }

    [Fact]
    public void ReadyShowsTheInfoLevelOnceThenGoesStraightToTheRace()
    {
        // PlayerPrefs outlive earlier tests, so this forces the info level to show.
        PlayerPrefs.SetInt("infoOk", 0);
        Play("lobby");
        Run("menu readymi");
        // LoadLevel only sets Engine.pending. The load happens at the end of the frame that
        // Host.Run runs, so the level index has already changed by now.
        Assert.Equal(1, Application.loadedLevel);
        Assert.Contains("banner ad destroyed", Printed);
        Run("info infoOk");
        Assert.Equal(1, PlayerPrefs.GetInt("infoOk"));
        Assert.Contains("hidden menu\nshown loading\nlevel oyunSahnesi", Printed);
        // infoOk is now 1 and Play keeps PlayerPrefs, so this time ready skips info and goes
        // straight to level 2.
        Play("lobby");
        Run("menu back", "menu readymi");
        Assert.Contains("shown loading\nhidden ustButtonlar\nhidden anaButtonlar\nsound ses1\nlevel oyunSahnesi", Printed);
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void LobbyLinksBackAndQuit()
    {
        Play("lobby");
        // Shown by hand so that back has a level menu to hide.
        Host.Find("levelMenu2").SetActive(true);
        Run("menu like", "menu rate", "menu back");
        Assert.Contains("page https://social.example/pages/drift-game\npage https://store.example/apps/details?id=com.example.driftgame", Printed);
        Assert.Equal(new[] { false, false, false }, Row("levelMenu", 3));
        Assert.True(Shown("anaButtonlar") && Shown("ustButtonlar"));
        Run("menu quit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void RaceLevelShowsTheCarAndTrackChosenInTheLobby()
    {
        Play("lobby");
        // These choices live in static menuButton fields, which Engine.Load leaves alone because
        // it clears only objects and routines. The next Play builds the race from them.
        Run("menu arenaAsagiOk", "menu carAsagiOk", "menu carAsagiOk");
        Play("oyunSahnesi");
        Assert.Equal(new[] { false, false, false, true, false }, Row("araba", 5));
        Assert.Equal(new[] { false, false, true, false }, Row("parkur", 4));
    }

    [Fact]
    public void CountdownInSlowTimeThenTheTimerCountsUp()
    {
        Play("oyunSahnesi");
        Assert.True(!Shown("animasyonCamera") && Shown("arabaCamera"));
        Assert.Equal(0.1f, Time.timeScale);
        // 4.1 s is 246 frames of 1/60 s each.
        Run("wait 4.1");
        // Lines where g is set to empty print as "g: " and are dropped by the length check.
        Assert.Equal(new[] { "g: 3", "g: 2", "g: 1", "g: GO" }, Printed.Split('\n').Where(l => l.StartsWith("g: ") && l.Length > 3));
        Assert.Contains("g: 1\nsound ses2\ng: GO\nsound ses1", Printed);
        Assert.Equal(1, Time.timeScale);
        Run("wait 2");
        Assert.Equal("", Text("g"));
        Assert.True(Race().sure > 122);
        Assert.Equal(string.Format("{0:0.}", Race().sure), Text("sureYazi"));
        // The button message restarts the countdown, which shows 3 again after 1.1 s.
        Run("araba geriSayimButton", "wait 1.1");
        Assert.Equal("3", Text("g"));
    }

    [Fact]
    public void EscapePausesOnceAndEscapeAgainResumesAfterACountdown()
    {
        Play("oyunSahnesi");
        Run("wait 5.2", "key Escape");
        // A second frame with Escape still held. GetKeyDown is true only in the frame the key goes
        // down, so this checks that holding the key does not toggle the pause back.
        Engine.Frame(1 / 60f, new[] { KeyCode.Escape });
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(new[] { true, false, false, false }, new[] { "PauseButtonlar", "OyunButtonlar", "ustBar", "arabaSesler" }.Select(Shown));
        float sure = Race().sure;
        Run("wait 1", "key Escape");
        // With timeScale 0, each frame's deltaTime is 0, so the timer has not moved.
        Assert.Equal(sure, Race().sure);
        Assert.Equal(new[] { false, true, true, true }, new[] { "PauseButtonlar", "OyunButtonlar", "ustBar", "arabaSesler" }.Select(Shown));
        Run("wait 3.1");
        Assert.Contains("g: 1\nsound ses2\ng: go", Printed);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void FinishShowsTheTimeSavesABetterOneAndShowsAnAdEverySecondFinish()
    {
        // Resets static state left by earlier tests: no best time, and the ad flag off.
        PlayerPrefs.SetFloat("en iyi sure", 0);
        geriSayim.reklamver = false;
        Play("oyunSahnesi");
        // Touching a track piece does not count as the finish.
        Run("wait 5", "araba OnTriggerEnter parkur1", "wait 1");
        Assert.False(Shown("finalObje"));
        Run("araba OnTriggerEnter finish", "wait 5");
        Assert.Equal(new[] { true, true, false, false, false, false }, new[] { "finalObje", "best", "ustBar", "OyunButtonlar", "PauseButtonlar", "arabaSesler" }.Select(Shown));
        Assert.Equal(string.Format("{0:0.}", Race().sure), Text("sureYaziFinal"));
        Assert.Equal(Race().sure, PlayerPrefs.GetFloat("en iyi sure"));
        Assert.Equal(0, Time.timeScale);
        // A second finish in the same race shows no ad. The next race's finish below does, because
        // the ad flag is static and survives the reload.
        Run("araba OnTriggerEnter finish", "wait 5");
        Assert.DoesNotContain("interstitial", Printed);
        Play("oyunSahnesi");
        Run("araba OnTriggerEnter finish", "wait 5");
        Assert.Contains("interstitial ad shown", Printed);
        Assert.False(Shown("best"));
        Assert.True(PlayerPrefs.GetFloat("en iyi sure") > Race().sure);
    }

    [Fact]
    public void AfterTheRaceBackToTheLobbyOrTheSameLevelAgain()
    {
        Play("oyunSahnesi");
        Run("araba Retry");
        // One line for the first load and one for Retry.
        Assert.Equal(2, Printed.Split("level oyunSahnesi").Length - 1);
        Assert.Contains("shown loading", Printed);
        Run("araba MainMenu");
        Assert.Equal(0, Application.loadedLevel);
        Play("oyunSahnesi");
        // Escape after the finish, with time stopped, returns to the lobby, and timeScale is back
        // to 1.
        Run("araba OnTriggerEnter finish", "wait 5", "key Escape");
        Assert.Contains("shown loading\nlevel lobby", Printed);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ShowroomCameraStepsWithinTheCarListCirclesAndTakesScreenshots()
    {
        Play("lobby");
        var showroom = Host.Find("Main Camera").GetComponent<CamSmoothFollow>();
        // Clicks count from the top left of the 800 by 480 screen. A click at 450, 455 leaves
        // showNo at 0, and four clicks at 350, 455 stop at 3, the last index of the four-car list.
        Run("click 450 455");
        Assert.Equal(0, showroom.showNo);
        Run("click 350 455", "click 350 455", "click 350 455", "click 350 455");
        Assert.Equal(3, showroom.showNo);
        // After 15 seconds the camera circles car4, the car at index 3 of its list.
        Run("key F12", "wait 15");
        Assert.Contains("screenshot car3.png", Printed);
        Circles(showroom.transform, Host.Find("car4").transform.position, 10, 1);
    }

    [Fact]
    public void OrbitCameraCirclesTheCarOnlyWhileAllowed()
    {
        Play("oyunSahnesi");
        var camera = Host.Find("animasyonCamera");
        camera.SetActive(true);
        Host.Find("araba").transform.position = new Vector3(3, 0, 3);
        // izin is static, so it is set here and set back to false at the end, so that later tests
        // do not inherit true.
        CarCamAround.izin = false;
        Run("wait 1");
        Assert.Equal(Vector3.zero, camera.transform.position);
        CarCamAround.izin = true;
        Run("wait 20");
        Circles(camera.transform, new Vector3(3, 0, 3), 5, 1.5f);
        // With no target, the camera keeps its place.
        camera.GetComponent<CarCamAround>().target = null;
        var stayed = camera.transform.position;
        Run("wait 1");
        CarCamAround.izin = false;
        Assert.Equal(stayed, camera.transform.position);
    }

    [Fact]
    public void PerformanceModeHidesTheEffectsAfterFiveSlowSeconds()
    {
        PlayerPrefs.SetInt("performans", 1);
        Play("oyunSahnesi");
        Assert.False(Shown("efektler"));
        PlayerPrefs.SetInt("performans", 0);
        Play("oyunSahnesi");
        Run("wait 6");
        Assert.True(Shown("efektler"));
        // 100 frames of 0.1 s each give ten seconds at 10 frames per second.
        for (int i = 0; i < 100; i++) Engine.Frame(0.1f);
        Assert.False(Shown("efektler"));
        Assert.Equal(1, PlayerPrefs.GetInt("performans"));
    }

    [Fact]
    public void RotateTurnsBySpeedDegreesASecond()
    {
        Play("lobby");
        var logo = Host.Find("logo").transform;
        float start = logo.eulerAngles.y;
        Run("wait 2");
        // 30 degrees a second for 2 s is 60 degrees, compared rounded to one decimal place.
        Assert.Equal(start + 60, logo.eulerAngles.y, 1);
    }

    [Fact]
    public void BoardsStandInTheBottomCornersOfTheMainCamera()
    {
        Play("lobby");
        var left = Host.Find("bord1").transform.position;
        var right = Host.Find("bord2").transform.position;
        // With the camera at the origin and unturned, a point 8 units deep has a view 2 * 8 * tan
        // 30° = 9.238 high and 9.238 * 800 / 480 = 15.396 wide. So the bottom corners sit at x =
        // ±7.698, y = -4.619.
        Assert.Equal(new[] { -7.698f, -4.619f, 8 }, new[] { left.x, left.y, left.z }, (a, b) => Math.Abs(a - b) < 0.01);
        Assert.Equal(new[] { 7.698f, -4.619f, 8 }, new[] { right.x, right.y, right.z }, (a, b) => Math.Abs(a - b) < 0.01);
    }

    [Fact]
    public void ShadowFollowsTheCarKeepingItsHeight()
    {
        Play("oyunSahnesi");
        Host.Find("golge").transform.position = new Vector3(0, 0.1f, 0);
        Host.Find("araba").transform.position = new Vector3(5, 2, 7);
        Run("wait 0");
        // The shadow takes the car's x and z and keeps its own y of 0.1.
        Assert.Equal(new Vector3(5, 0.1f, 7), Host.Find("golge").transform.position);
    }
}
