// The start's scenes, prefabs and assets, built in code as Unity would load them, with the names
// that the game's scripts look up. Missing art is a blank placeholder: renderers draw nothing, the
// sprites, clips, material and font are empty assets under the names that the scripts load.
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Session's constructor calls Register before Engine.Launch(0), so every scene builder and asset
/// below is in place before the Boot scene at index 0 is built.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Guards against a second Register: AddAsset appends to the Resources list, so a second call
    /// would add each asset name again and build the menu templates twice.
    /// </summary>
    static bool registered;

    public static void Register()
    {
        if (registered) return;
        registered = true;
        // The index given here is the build index that Engine.Launch and Session.Show use, and the
        // name is what Show prints beside it.
        Engine.AddScene(0, "Boot", BuildBoot);
        Engine.AddScene(1, "Main", BuildMain);
        Engine.AddScene(2, "Trailer", BuildTrailer);
        Engine.AddScene(3, "Dialog", BuildDialog);
        Engine.AddAsset("360", new AnimationClip { length = 1 });
        Engine.AddAsset("MenuItemBG", new Material());
        Engine.AddAsset("LCDPHONE", new Font());
        foreach (string s in new[] { "self_neutral", "self_fear", "self_smile", "eden_sleep", "eden_sad", "eden_neutral", "eden_smile", "ms_neutral" })
            Engine.AddAsset(s, new Sprite());
        // The lambda runs at once inside AddPrefabs, so the two menu templates and the bip
        // template exist before any scene is built.
        Engine.AddPrefabs(() =>
        {
            MenuPanel("MenuPanel", true, new Vector3(0.4f, 0.1f, 0.02f));
            MenuPanel("MenuPane", false, new Vector3(0.6f, 0.5f, 0.02f));
            var bip = new GameObject("MenuBipAudio");
            // A 0.2 s clip at 44100 Hz, so the stub AudioSource's timeSamples reaches 8820 after
            // 0.2 s of game time.
            bip.AddComponent<AudioSource>().clip = new AudioClip { name = "bip", length = 0.2f, frequency = 44100 };
            bip.AddComponent<AutoAudioDestroy>();
            Engine.AddAsset("MenuBipAudio", bip);
        });
    }

    /// <summary>
    /// Position and scale are local, so under a parent they are relative to it: the Camera made
    /// with y 1.8 under Player stays 1.8 above wherever the player root is.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, float scale = 1)
    {
        var go = new GameObject(name);
        // The parent is set before the local position and scale, so those values are taken
        // relative to the new parent whatever SetParent did to the world pose.
        go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y, z);
        go.transform.localScale = new Vector3(scale, scale, scale);
        return go;
    }

    /// <summary>
    /// The added MeshRenderer is what Session.Show looks for: an object without an enabled renderer
    /// or UI Text is not listed.
    /// </summary>
    static GameObject Shown(GameObject go)
    {
        go.AddComponent<MeshRenderer>();
        return go;
    }

    /// <summary>
    /// Session.Show prints such an object's path with its TextMesh text, unless the TextMesh
    /// colour's alpha is 0.
    /// </summary>
    static GameObject Label(string name, Transform parent, string text, float x = 0, float y = 0, float z = 0)
    {
        var go = Shown(Make(name, parent, x, y, z));
        go.AddComponent<TextMesh>().text = text;
        return go;
    }

    /* an object that the player can look at: its script, a box collider and a renderer */
    static T Looked<T>(string name, Transform parent, float x, float y, float z, float scale) where T : Component
    {
        // The stub Collider.Raycast tests a unit cube at the object's world pose and scale, so the
        // scale given here, or a localScale set afterwards (Door, Activator), is the size of the
        // box the gaze can hit.
        var go = Make(name, parent, x, y, z, scale);
        T script = go.AddComponent<T>();
        go.AddComponent<BoxCollider>();
        Shown(go);
        return script;
    }

    /// <summary>
    /// Boot and every Rig scene make their own Music object, since loading a scene kills all root
    /// objects of the one before.
    /// </summary>
    static void Music()
    {
        var music = Make("Music");
        music.AddComponent<AudioSource>().clip = new AudioClip { name = "music", length = 180, frequency = 44100 };
        music.AddComponent<MusicControl>();
    }

    /* what scenes 1 to 3 share: settings, music, controller, player and camera, fader, ICube,
     * menu icon, dimmer and a high quality only animation; the dialog and the fast-access bar,
     * whose inventory sends a dialog, where the scene has a dialog */
    static GameObject Rig<TDefault>(bool dialog) where TDefault : IODefault
    {
        // GameSettings is made again in each scene for the same reason: nothing from the previous
        // scene survives a load.
        Make("GameSettings").AddComponent<GameSettings>();
        Music();
        var controller = Make("Controller");
        controller.AddComponent<Controller>();
        // The default interaction script differs per scene: IODefaultScene0 in Main, IODefaultVoid
        // in Trailer and IODefaultDialog in Dialog.
        controller.AddComponent<TDefault>();
        Make("UnityAxis", controller.transform).AddComponent<UnityControl>();
        var player = Make("Player");
        player.AddComponent<FPSInputControllerGW>();
        player.AddComponent<PlayerControl>();
        player.AddComponent<PlayerRootControl>();
        // The camera sits 1.8 above the player root, the same height as the y 1.8 given to the
        // looked-at objects in Main and Dialog.
        var cam = Make("Camera", player.transform, 0, 1.8f, 0);
        // The tag lets Camera.main find this camera, as the first enabled camera tagged
        // MainCamera.
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<CameraGaze>();
        cam.AddComponent<CameraEffect>();
        cam.AddComponent<CameraControl>();
        Shown(Make("ICubeGazeSrc", cam.transform, 0, 0, 0.5f, 0.01f)).AddComponent<ICubeGazeSrc>();
        var fps = Label("FPS", cam.transform, string.Empty, 0.3f, 0.3f, 1);
        fps.AddComponent<FPSCalc>();
        fps.AddComponent<FPSTextUpdate>();
        var dimmer = Shown(Make("Dimmer", cam.transform, 0, 0, 0.3f));
        var pref = dimmer.AddComponent<PrefControlledRenderer>();
        // These fields are already set when the Dimmer's scripts get Awake, because
        // Engine.LoadScene wakes the scripts only after the whole build has returned.
        pref.key = "dimmer";
        pref.enableByDefault = false;
        dimmer.AddComponent<Dimmer>();
        var fader = Make("Fader");
        fader.AddComponent<Animator>();
        fader.AddComponent<FaderControl>();
        var icube = Make("ICubeRoot");
        Shown(Make("ICube", icube.transform, 0, 0, 0, 0.05f)).AddComponent<ICube>();
        Label("ICubeText", icube.transform, string.Empty, 0, 0.06f, 0).AddComponent<TextControl>();
        if (dialog)
        {
            Make("DialogControl").AddComponent<DialogControl>();
            Shown(Make("DialogBG", cam.transform, 0, -0.3f, 1.01f));
            // The character sprite is placed right of centre (x 0.4) and the player's own sprite
            // left (x -0.4), both a little below eye level, just ahead of DialogBG at z 1.01.
            Make("CharSprite", cam.transform, 0.4f, -0.3f, 1).AddComponent<SpriteRenderer>();
            Make("CharSpriteSelf", cam.transform, -0.4f, -0.3f, 1).AddComponent<SpriteRenderer>();
            Label("TextZone", cam.transform, string.Empty, 0, -0.3f, 1).AddComponent<TextControlTimed>();
        }
        Looked<IOMenu>("MenuIcon", null, 0, 0, 0, 0.15f);
        if (dialog)
        {
            var fab = Make("FastAccessBar");
            fab.AddComponent<Animator>();
            fab.AddComponent<FastAccessBarControl>();
            // All six fast-access items are boxes of scale 0.12: three in a row at y 0, the other
            // three in a row 0.25 below it.
            Looked<IOFAB>("Icon", fab.transform, 0, 0, 0, 0.12f);
            Looked<IOFABL>("TurnLeft", fab.transform, 0.3f, 0, 0, 0.12f);
            Looked<IOFABR>("TurnRight", fab.transform, -0.3f, 0, 0, 0.12f);
            Looked<IOFABMenu>("Menu", fab.transform, 0.2f, -0.25f, 0, 0.12f);
            Looked<IOFABInventory>("Inventory", fab.transform, 0, -0.25f, 0, 0.12f);
            Looked<IOFABRecenter>("Recenter", fab.transform, -0.2f, -0.25f, 0, 0.12f);
        }
        var clouds = Make("Clouds", null, 0, 60, 0);
        clouds.AddComponent<Animator>();
        clouds.AddComponent<HighQualityOnly>();
        /* the head is read after the other scripts' Update, as Unity's script execution order had it */
        Make("CardboardAxis", controller.transform).AddComponent<CardboardControl>();
        // Only BuildTrailer uses the returned player, to add PositionControl to it.
        return player;
    }

    /// <summary>
    /// Boot has no Rig, so there is no Controller, player or camera in it, only settings, music,
    /// the scene script and two UI texts.
    /// </summary>
    static void BuildBoot()
    {
        Make("GameSettings").AddComponent<GameSettings>();
        Music();
        Make("SceneBoot").AddComponent<SceneBoot>();
        var header = Make("HeaderText2");
        header.AddComponent<Text>().text = "Choose 3D or side-by-side VR";
        header.AddComponent<UITextControl>();
        var version = Make("Version");
        version.AddComponent<Text>();
        version.AddComponent<TextVersion>();
    }

    static void BuildMain()
    {
        Rig<IODefaultScene0>(true);
        // The trailer trigger and its particles stand at the same spot, (6, 1.8, 15), with the
        // trigger box twice the unit size.
        Looked<IOStartTrailer>("StartTrailer", null, 6, 1.8f, 15, 2);
        var particles = Make("TriggerAnim", null, 6, 1.8f, 15);
        particles.AddComponent<ParticleSystem>();
        particles.AddComponent<ParticleSystemManager>();
        Label("StartHelp", null, "Help").AddComponent<StartHelp>();
        Looked<IOUTest>("DebugCube", null, -3, 1.8f, 0, 0.5f);
        Looked<IOCustom>("Sign", null, 0, 1.8f, -3, 0.5f)._displayname = "Old sign";
        var zeppelin = Make("Zeppelin", null, 0, 40, 60);
        zeppelin.AddComponent<Animator>();
        zeppelin.AddComponent<RandomTrigger>().triggername = "turn";
    }

    static void BuildTrailer()
    {
        // Rig is called without a dialog, so this scene gets neither the dialog objects nor the
        // fast-access bar.
        Rig<IODefaultVoid>(false).AddComponent<PositionControl>();
        var intro = Make("IntroText", null, 0, 2, 4);
        intro.AddComponent<IntroText>();
        Label("Text", intro.transform, string.Empty).AddComponent<TextControlTimed>();
        var heights = new float[129, 129];
        for (int y = 0; y < 129; y++)
            for (int x = 0; x < 129; x++)
                heights[y, x] = 0.01f + 0.004f * (float)(Math.Sin(x * 0.1) * Math.Cos(y * 0.1));
        var data = new TerrainData { size = new Vector3(1000, 800, 1000) };
        data.SetHeights(0, 0, heights);
        // The terrain is 1000 by 1000 and placed with its corner at (-500, 0, -500), so it spans
        // -500 to 500 on x and z around the origin.
        Make("Terrain", null, -500, 0, -500).AddComponent<Terrain>().terrainData = data;
    }

    static void BuildDialog()
    {
        Rig<IODefaultDialog>(true);
        Make("Control02").AddComponent<Control02>();
        var eden = Make("Eden", null, 0, 0, 3);
        eden.AddComponent<Animation>().AddClip(new AnimationClip { name = "edentalk", length = 1 }, "edentalk");
        eden.AddComponent<Eden>();
        // Looked gives the door a unit scale, which is then replaced by a 1.2 by 2.2 by 0.1 box, 4
        // behind the origin.
        Looked<IODoor>("Door", null, 0, 1.8f, -4, 1).transform.localScale = new Vector3(1.2f, 2.2f, 0.1f);
    }

    /* a menu item: title, description, the trigger box the size of the item, marks */
    static void MenuPanel(string name, bool selectable, Vector3 size)
    {
        // MenuPanel runs only inside the AddPrefabs lambda, so this object and its children are
        // inactive templates.
        var panel = new GameObject(name);
        Label("Text-title", panel.transform, string.Empty, -0.15f, 0.02f, -0.02f);
        Label("Text-description", panel.transform, string.Empty, 0.05f, -0.02f, -0.02f);
        // The activator box takes the item's size: 0.4 by 0.1 for MenuPanel and 0.6 by 0.5 for
        // MenuPane.
        Looked<WEMenuTrigger>("Activator", panel.transform, 0, 0, 0, 1).transform.localScale = size;
        if (selectable)
            Shown(Make("Cube-active", panel.transform, -0.22f, 0, 0, 0.03f)).GetComponent<Renderer>().enabled = false;
        for (int i = 1; i <= 2; i++)
            Shown(Make("Cube-stare" + i, panel.transform, 0.21f * (i * 2 - 3), 0, 0, 0.02f)).GetComponent<Renderer>().enabled = false;
        Engine.AddAsset(name, panel);
    }
}
