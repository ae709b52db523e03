// Test helpers: a launch of the game through the start (example/), with its log and its screen,
// and the player's head turned towards the game's objects.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Console output and Engine.PrefsFile are process-wide, which is why the assembly runs its tests
/// one at a time.
/// </summary>
public abstract class Play : IDisposable
{
    /// <summary>
    /// Kept so Dispose can put the console back.
    /// </summary>
    readonly TextWriter stdout = Console.Out;
    protected readonly StringWriter log = new StringWriter();
    protected Session game;
    float pitch, yaw;

    protected Play()
    {
        // Everything the game writes goes to log. Mark, Since and Show read it from there.
        Console.SetOut(log);
        // Each test gets its own prefs file in a fresh temporary folder, so stored settings never
        // leak between tests. Dispose deletes the folder.
        Engine.PrefsFile = Path.Combine(Path.GetTempPath(), "we-test-" + Guid.NewGuid().ToString("N"), "prefs.txt");
        Head(0, 0);
        // Starts every test looking level to the north.
        Cardboard.SDK.Recenter();
    }

    public void Dispose()
    {
        Console.SetOut(stdout);
        Directory.Delete(Path.GetDirectoryName(Engine.PrefsFile), true);
    }

    protected void Launch() { game = new Session(); }

    /* a first launch, 3D chosen, the main scene faded in */
    protected void Main()
    {
        Launch();
        Run("send SceneBoot basic3d", "wait 2");
    }

    protected void Run(params string[] commands)
    {
        foreach (string c in commands) game.Run(c);
    }

    protected int Mark { get { return log.GetStringBuilder().Length; } }
    protected string Since(int mark) { return log.ToString().Substring(mark); }

    protected string Show()
    {
        int mark = Mark;
        Run("show");
        return Since(mark);
    }

    protected void Head(float p, float y, float roll = 0)
    {
        // Flick and Choose read these to restore the head after a move.
        pitch = p;
        yaw = y;
        Cardboard.SetHeadPose(p, y, roll);
    }

    protected void Look(Vector3 at)
    {
        Vector3 d = at - Camera.main.transform.position;
        // This is how far the body turns the camera beyond the head's yaw. Removing it aims in
        // world space, e.g. camera 30 with head 30 gives 0.
        float turned = Camera.main.transform.eulerAngles.y - yaw;
        // Looking up is negative pitch. A point 1 up and 1 ahead gives pitch -45 and yaw 0.
        Head((float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI), (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI) - turned);
    }

    protected void Stare(string name, float seconds)
    {
        Look(GameObject.Find(name).transform.position);
        Run("wait " + seconds);
    }

    /* stares at the menu item of that title until it triggers, then looks above the menu */
    protected void Choose(string title)
    {
        Look(Item(title).transform.position);
        int mark = Mark;
        // Waits until the log shows "menu:" plus the title, at most 60 × 0.05 s = 3 s.
        for (int i = 0; i < 60 && !Since(mark).Contains("menu:" + title); i++)
            Run("wait 0.05");
        // Pitch -20 looks above the menu so no item stays gazed at. Yaw is kept.
        Head(-20, yaw);
        Run("wait 0.1");
    }

    protected static WEMenuTrigger Item(string title)
    {
        // Only enabled triggers count. First throws if no item has that title.
        return Object.FindObjectsOfType<WEMenuTrigger>().First(t => t.enabled && Title(t) == title);
    }

    static string Title(WEMenuTrigger t) { return t.transform.parent.FindChild("Text-title").GetComponent<TextMesh>().text; }

    protected static bool Marked(string title)
    {
        return Item(title).transform.parent.FindChild("Cube-active").GetComponent<Renderer>().enabled;
    }

    /* a head roll and back: below 0 a flick to the right */
    protected void Flick(float roll, float seconds = 0.4f)
    {
        Head(pitch, yaw, roll);
        Run("wait " + seconds);
        Head(pitch, yaw);
        // Lets the game settle after the roll before the next input.
        Run("wait 0.3");
    }

    protected static int Pref(string key) { return PlayerPrefs.GetInt(key); }
}
