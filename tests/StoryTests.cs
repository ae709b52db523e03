/*
 * Plays story flows end to end and checks them by their timing. It covers dialogs whose timed
 * sentences lock the avatar and refuse a second dialog, and the extra scene reached through the
 * menu and left by its door. It also covers fader callbacks and the refusal of overlapping fades,
 * and the trailer sign that loads the trailer after a long stare. The remaining tests cover the
 * trailer's intro text, the player hold, terrain following and fly mode. Scene checks read the
 * active scene's build index. The trailer tests share a helper that loads build index 2 and checks
 * its starting interactive object.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StoryTests : Play
{
    static int Scene { get { return SceneManager.GetActiveScene().buildIndex; } }

    [Fact]
    public void ADialogShowsItsSentencesInTurnLocksTheAvatarAndRefusesASecondOne()
    {
        Main();
        bool called = false;
        Assert.True(DialogControl.sendDialog(new Dialog(new SentenceGeneric[] {
            new SentenceText(CHAR.EDEN, MOOD.SAD, 1, "Hi Ryan"),
            new SentenceGeneric(0.5f, () => called = true),
            new SentenceText(MOOD.SMILE, 1, "Bye"),
            new SentenceGeneric(0.1f) })));
        // A second dialog is refused while the first one is still running, even when it is empty.
        Assert.False(DialogControl.sendDialog(new Dialog(new SentenceGeneric[0])));
        Run("wait 0.1");
        Assert.Contains("Player/Camera/CharSprite: eden_sad", Show());
        Assert.DoesNotContain("TextZone: Hi Ryan", Show());
        // Turning the head and walking during the dialog must leave x at 0, because the avatar
        // stays locked until the dialog ends.
        Head(0, 90);
        Controller.Walk();
        Run("wait 0.4");
        Assert.Contains("Player/Camera/TextZone: Hi Ryan", Show());
        Assert.Equal(0f, Controller.getPosition().x);
        // By 1.2 s the 0.5 s callback sentence has run and the character sprite is gone. By 1.8 s
        // the second text shows the self sprite.
        Run("wait 0.7");
        Assert.True(called);
        Assert.DoesNotContain("CharSprite", Show());
        Run("wait 0.6");
        Assert.Contains("Player/Camera/CharSpriteSelf: self_smile", Show());
        Run("wait 1.2");
        Assert.False(DialogControl.hasDialog());
        Assert.DoesNotContain("NullReferenceException", log.ToString());
        // After the dialog ends, the walk started earlier finally moves the player along x.
        Assert.True(Controller.getPosition().x > 0);
        Controller.halt();
    }

    [Fact]
    public void ExtraSceneFadesInWithTheEdenDialogAndItsDoorLeadsBackToTheMenu()
    {
        Main();
        Stare("MenuIcon", 1.2f);
        Choose("Extras");
        Choose("Extra scene");
        Run("wait 1.5");
        Assert.Equal(3, Scene);
        // Loading the scene records BYPASS then FADEOUT on the fader animator.
        Assert.Equal(new[] { "BYPASS", "FADEOUT" }, GameObject.Find("Fader").GetComponent<Animator>().triggers);
        Run("wait 2.3");
        Assert.Contains("Player/Camera/CharSprite: eden_sleep", Show());
        Assert.Contains("Player/Camera/TextZone: Ryan?...", Show());
        Assert.True(GameObject.Find("Eden").GetComponent<Animation>().IsPlaying("edentalk"));
        Stare("Door", 1.5f);
        // A dialog is still running, so staring at the door leaves DialogControl as the current
        // interactive object instead of using the door.
        Assert.IsType<DialogControl>(InteractiveObject.getCio());
        Head(0, 0);
        // Waits in 1-second steps, up to 300, until the dialog ends, so that the next stare
        // reaches the door.
        for (int i = 0; i < 300 && DialogControl.hasDialog(); i++) Run("wait 1");
        Stare("Door", 1.5f);
        // The door does not change the scene at once; build index 1 appears only after the fade.
        Assert.Equal(3, Scene);
        Run("wait 1.5");
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void AFadeRunsItsCallbackWhenOverAndAFadeDuringAFadeIsRefused()
    {
        Main();
        int calls = 0;
        // Once a fade is accepted, fadeOut and black are refused until it finishes.
        Assert.True(FaderControl.fadeIn(new Callable(() => calls++)));
        Assert.False(FaderControl.fadeOut());
        Assert.False(FaderControl.black());
        FaderControl.setSpeed(1);
        // With speed 1 the callback has not run at 1.4 s but has run by 1.6 s.
        Run("wait 1.4");
        Assert.Equal(0, calls);
        Run("wait 0.2");
        Assert.Equal(1, calls);
        Assert.True(FaderControl.crossFade(new Callable(() => calls++)));
        Run("wait 1.6");
        Assert.Equal(2, calls);
        // A fadeIn is refused while the crossFade is still running.
        Assert.False(FaderControl.fadeIn());
        Run("wait 1.5");
        Assert.True(FaderControl.fadeOut());
        Animator fader = GameObject.Find("Fader").GetComponent<Animator>();
        Assert.Equal(0.2f, fader.speed);
        // The trigger list holds every trigger since the scene started, beginning with the BYPASS
        // and FADEOUT of scene load.
        Assert.Equal(new[] { "BYPASS", "FADEOUT", "FADEIN", "FADEIN", "CROSSFADE", "FADEOUT" }, fader.triggers);
        Run("wait 1.6");
    }

    [Fact]
    public void LookingAtTheTrailerSignForFourSecondsHidesTheHelpAndFadesToTheTrailer()
    {
        Main();
        // A 0.5 s stare already removes StartHelp and ICubeText. The scene changes to 1 after 4
        // more seconds and to 2 after 2.2 more.
        Stare("StartTrailer", 0.5f);
        Assert.Null(GameObject.Find("StartHelp"));
        Assert.DoesNotContain("ICubeText", Show());
        Run("wait 4");
        Assert.Equal(1, Scene);
        Run("wait 2.2");
        Assert.Equal(2, Scene);
    }

    [Fact]
    public void LookingAwayFromTheTrailerSignStopsItsParticlesBringsTheHelpBackAndStartsOver()
    {
        Main();
        var particles = GameObject.Find("TriggerAnim").GetComponent<ParticleSystem>();
        Stare("StartTrailer", 3);
        // Turning away stops the particles and restores StartHelp. The next stare then needs its
        // full time again.
        Head(0, 90);
        Run("wait 0.3");
        Assert.False(particles.isPlaying);
        Assert.NotNull(GameObject.Find("StartHelp"));
        Stare("StartTrailer", 0.5f);
        Assert.True(particles.isPlaying);
        Run("wait 3");
        Assert.Equal(1, Scene);
        Head(0, 90);
        Run("wait 0.2");
    }

    /// <summary>
    /// Loads build index 2 from the start scene and checks two things: the current interactive
    /// object is IODefaultVoid, and nothing logged since the mark reports an IO without a collider.
    /// </summary>
    void Trailer()
    {
        Main();
        int mark = Mark;
        APIGateway.UnityStartScene(2);
        Run("wait 0.1");
        Assert.IsType<IODefaultVoid>(InteractiveObject.getCio());
        Assert.DoesNotContain("IO without collider", Since(mark));
    }

    [Fact]
    public void TrailerTextFollowsThePlayerWhoIsHeldUntilEnabledThenFollowsTheTerrain()
    {
        Trailer();
        Run("send IntroText d Good ::1", "wait 0.5");
        // The greeting is completed with one of four times of day.
        Assert.Matches(@"IntroText/Text: Good (Morning|Afternoon|Evening|Night)\n", Show());
        // The teleport is ignored while the player is not yet enabled, so the position stays at
        // zero.
        Controller.teleport(new Vector3(3, 5, 3));
        Run("wait 0.1");
        Assert.Equal(Vector3.zero.ToString(), Controller.getPosition().ToString());
        Run("send Player enable", "wait 3");
        float[,] h = Terrain.activeTerrain.terrainData.GetHeights(0, 0, 129, 129);
        // The expected height is the mean of two neighbouring height samples times 800, that is
        // 400 × their sum, within ±0.1.
        Assert.InRange(Controller.getPosition().y, 400 * (h[64, 128] + h[65, 128]) - 0.1f, 400 * (h[64, 128] + h[65, 128]) + 0.1f);
        // The intro text stays 2 above and 4 ahead of the player.
        Assert.Equal((Controller.getPosition() + new Vector3(0, 2, 4)).ToString(), GameObject.Find("IntroText").transform.position.ToString());
        Run("send IntroText fade", "wait 1");
        Assert.DoesNotContain("Good", Show());
        Run("send Player quitLevel", "wait 0.02");
        Assert.Equal(0, Scene);
    }

    [Fact]
    public void FlyModeSteersThePlayerWithTheHead()
    {
        Trailer();
        Run("send Player enable", "send Player enableFlymode");
        Head(0, 30);
        Run("wait 1");
        // With the head yawed 30 degrees, one second of flying moves x past 0.3. Yawing to −30 for
        // two seconds brings x back below 0.
        Assert.True(Controller.getPosition().x > 0.3f);
        Head(0, -30);
        Run("wait 2");
        Assert.True(Controller.getPosition().x < 0);
    }
}
