// The start's session: a launch of the game at the boot scene, the player's commands (frames, head
// pose, magnet, keys, axes, messages) and what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Session
{
    /// <summary>
    /// Makes "quit" print once, after the first command that ends with the game quit, and not after
    /// every later command.
    /// </summary>
    bool quitShown;

    public Session()
    {
        Scenes.Register();
        // Set before Launch, so scripts that ask Application for the product name or version
        // during the first scene's Awake already get it.
        Engine.Program = typeof(Session).Assembly;
        Engine.Launch(0);
    }

    public bool Quit { get { return Engine.HasQuit; } }

    public void Run(string line)
    {
        string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (w.Length == 0 ? string.Empty : w[0])
            {
                case "": break;
                case "wait":
                    // "wait 2 30" runs round(2 × 30) = 60 frames of 1/30 s each. Without a frame
                    // rate it uses 60 frames per second, and it stops early once the game quits.
                    float fps = w.Length > 2 ? Number(w[2]) : 60;
                    for (int i = (int)Math.Round(Number(w[1]) * fps); i > 0 && !Engine.HasQuit; i--)
                        Engine.Frame(1 / fps);
                    break;
                case "head": Cardboard.SetHeadPose(Number(w[1]), Number(w[2]), Number(w[3])); break;
                case "magnet": Cardboard.PullMagnet(); break;
                // Enum.Parse needs a KeyCode name and matches its case; an unknown name throws
                // ArgumentException, which the catch below reports as a bad command.
                case "key": Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); break;
                case "axis": Engine.SetAxis(w[1], Number(w[2])); break;
                // The split stops at four parts, so the message argument keeps its inner spaces.
                case "send": Send(line.Trim().Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries)); break;
                case "show": Show(); break;
                default: Console.WriteLine("unknown command: " + line); break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
            Console.WriteLine("bad command: " + line);
        }
        if (Engine.HasQuit && !quitShown)
        {
            quitShown = true;
            Console.WriteLine("quit");
        }
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same under any locale.
    /// </summary>
    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /* as a UI button's click or an animation event: a number, three numbers (a Vector3) or text */
    static void Send(string[] w)
    {
        GameObject target = GameObject.Find(w[1]);
        if (target == null)
        {
            Console.WriteLine("no object " + w[1]);
            return;
        }
        if (w.Length < 4)
        {
            target.SendMessage(w[2]);
            return;
        }
        string[] n = w[3].Split(' ');
        bool numbers = n.All(s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out _));
        // "1.5" becomes a float and "1 2 3" a Vector3. Two numbers, or any word that is not a
        // number, stays text, with each literal \n turned into a newline.
        object arg = numbers && n.Length == 1 ? Number(n[0])
            : numbers && n.Length == 3 ? new Vector3(Number(n[0]), Number(n[1]), Number(n[2]))
            : (object)w[3].Replace("\\n", "\n");
        target.SendMessage(w[2], arg);
    }

    static void Show()
    {
        Scene scene = SceneManager.GetActiveScene();
        Console.WriteLine("scene " + scene.buildIndex + " " + scene.name);
        if (Controller.isInstanciated())
        {
            Vector3 p = Controller.getPosition();
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "player {0:F2} {1:F2} {2:F2} azimuth {3:F1} elevation {4:F1}",
                p.x, p.y, p.z, Controller.getAzimuth(), Controller.getElevation()));
        }
        // Roots is a snapshot array, so the walk is not disturbed by the object list changing.
        foreach (GameObject g in Engine.Roots)
            Show(g, g.name);
    }

    /* an active object with an enabled renderer or UI text: its path, then its text or sprite;
     * playing particles; an enabled animator with its true bools and last trigger */
    static void Show(GameObject g, string path)
    {
        // An inactive object hides its whole subtree, since the children are never visited.
        if (!g.activeInHierarchy) return;
        var particles = g.GetComponent<ParticleSystem>();
        var animator = g.GetComponent<Animator>();
        var r = g.GetComponent<Renderer>();
        var ui = g.GetComponent<Text>();
        var tm = g.GetComponent<TextMesh>();
        var sprite = (r as SpriteRenderer)?.sprite;
        // UI Text takes precedence over a renderer. Newlines are written back as \n so each object
        // stays on one output line.
        if (ui != null && ui.enabled)
            Console.WriteLine(path + ": " + ui.text.Replace("\n", "\\n"));
        else if (r != null && r.enabled && !(tm != null && tm.color.a == 0))
            Console.WriteLine(tm != null ? path + ": " + tm.text.Replace("\n", "\\n") : sprite != null ? path + ": " + sprite.name : path);
        if (particles != null && particles.isPlaying)
            Console.WriteLine(path + ": particles");
        if (animator != null && animator.enabled)
            Console.WriteLine(path + ": animator" + string.Concat(animator.trueBools.Concat(animator.triggers.TakeLast(1)).Select(n => " " + n)));
        for (int i = 0; i < g.transform.childCount; i++)
        {
            GameObject child = g.transform.GetChild(i).gameObject;
            Show(child, path + "/" + child.name);
        }
    }
}
