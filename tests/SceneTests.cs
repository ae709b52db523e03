/*
 * Checks live scene behaviour after Main() loads the start scene: the FPS label, random animator
 * triggers, layer cull distances, one-shot sounds that remove themselves, the help sign and gaze
 * source changing with the menu and dialogs, camera moves and teleports, and music seeking. Each
 * test advances time with Run commands such as "wait" and "send Object message args". It then
 * reads the result either from live components or from the Show() text, whose lines have the form
 * path: text.
 */
using UnityEngine;
using Xunit;

public class SceneTests : Play
{
    [Fact]
    public void TheFpsTextShowsTheFrameRate()
    {
        Main();
        // The second number here is the 30 that the FPS label must report afterwards.
        Run("wait 3 30");
        Assert.Contains("Player/Camera/FPS: 30 FPS", Show());
    }

    [Fact]
    public void RandomTriggersCullDistancesAndOneShotSoundsThatGoAfterTheirClip()
    {
        Main();
        GameObject zeppelin = GameObject.Find("Zeppelin");
        Animator animator = zeppelin.GetComponent<Animator>();
        // Setting chance to 0 and clearing the recorded triggers lets the 2-second wait prove that
        // nothing fires.
        zeppelin.GetComponent<RandomTrigger>().chance = 0;
        animator.triggers.Clear();
        Run("wait 2");
        Assert.Empty(animator.triggers);
        // With chance 1, the "turn" trigger must appear within 1.1 seconds.
        zeppelin.GetComponent<RandomTrigger>().chance = 1;
        Run("wait 1.1");
        Assert.Contains("turn", animator.triggers);
        Assert.Equal(800f, Camera.main.layerCullDistances[9]);
        // The one-shot sound object must still exist at 0.25 s and be destroyed by 0.35 s.
        GameObject bip = APIGateway.UnityGetInstance("MenuBipAudio");
        Run("wait 0.25");
        Assert.True(bip);
        Run("wait 0.1");
        Assert.False(bip);
    }

    [Fact]
    public void HelpSignAndGazeSourceFollowTheMenuAndDialogs()
    {
        Main();
        string screen = Show();
        Assert.Contains("Player/Camera/StartHelp: Help", screen);
        Assert.DoesNotContain("ICubeGazeSrc", screen);
        // A 1.2 s stare at the menu icon opens the menu, which removes StartHelp and adds
        // ICubeGazeSrc.
        Stare("MenuIcon", 1.2f);
        screen = Show();
        Assert.DoesNotContain("StartHelp", screen);
        Assert.Contains("Player/Camera/ICubeGazeSrc", screen);
        // A single 0.3 s generic sentence is enough to hide the gaze source while the dialog runs.
        DialogControl.sendDialog(new Dialog(new[] { new SentenceGeneric(0.3f, UTILS.nothing) }));
        Run("wait 0.1");
        Assert.DoesNotContain("ICubeGazeSrc", Show());
        Run("wait 0.5");
    }

    [Fact]
    public void TheCameraMovesToAnObjectAndBackAndThePlayerTeleports()
    {
        Main();
        Run("send Controller moveCamera Sign", "wait 0.1");
        Assert.Equal("Sign", Camera.main.transform.parent.name);
        Assert.False(Controller.isCameraOnHead());
        Run("send Controller restoreCamera", "send Controller teleport 1 0 2", "wait 0.1");
        Assert.True(Controller.isCameraOnHead());
        // Teleporting to (1, 0, 2) puts the camera at (1, 1.8, 2), so the camera sits 1.8 above
        // the player's position.
        Assert.Equal("(1.0, 0.0, 2.0)", Controller.getPosition().ToString());
        Assert.Equal("(1.0, 1.8, 2.0)", Camera.main.transform.position.ToString());
    }

    [Fact]
    public void MusicSeeksToTheSampleOfATimeDumpsPausesAndPlays()
    {
        Main();
        int mark = Mark;
        Run("send Music seekToMS 1500", "send Music dump", "send Music pause");
        // 1500 ms at 44100 Hz is 1.5 × 44100 = 66150 samples, the value that the dump output
        // reports for both seek and pos.
        Assert.Equal(66150, GameObject.Find("Music").GetComponent<AudioSource>().timeSamples);
        Assert.Contains("seek:66150\nFreq:44100\npos:66150\n", Since(mark));
        Assert.False(MusicControl.isPlaying());
        Run("send Music play");
        Assert.True(MusicControl.isPlaying());
    }
}
