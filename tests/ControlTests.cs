/*
 * Tests the head-tracked controller. Head sets the Cardboard pose and Stare points the head at a
 * named object. Commands then wait, pull the magnet, tilt an axis or message the Controller. The
 * tests check the camera angles, the gaze ray, the object in control and its hint, the triggers
 * logged since Mark, and walking. Flick rolls the head and back, and a negative roll is a flick to
 * the right.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ControlTests : Play
{
    static void Near(Vector3 expected, Vector3 actual)
    {
        // A distance of 0.01 lets float error in angles and positions pass.
        Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual);
    }

    [Fact]
    public void HeadPoseTurnsTheCameraAndTheGazeLeavesIt()
    {
        Main();
        Head(10, 30, -5);
        Run("wait 0.1");
        Assert.Contains("azimuth 30.0 elevation 10.0", Show());
        Transform cam = Camera.main.transform;
        // A roll of -5 reads back as 355 because euler angles come in 0..360.
        Near(new Vector3(10, 30, 355), cam.eulerAngles);
        Ray gaze = cam.GetComponent<CameraGaze>().Gaze;
        Near(cam.position, gaze.origin);
        Near(cam.forward, gaze.direction);
    }

    [Fact]
    public void LookedAtObjectTakesControlAndShowsItsHintUntilLookingAway()
    {
        Main();
        Stare("Sign", 0.3f);
        Assert.Equal("Sign", InteractiveObject.getCio().name);
        Assert.Contains("ICubeRoot/ICubeText: Old sign", Show());
        Head(0, 90);
        Run("wait 0.3");
        Assert.True(InteractiveObject.isDefaultCio());
        Assert.DoesNotContain("ICubeText", Show());
    }

    [Fact]
    public void TheNearestLookedAtObjectWins()
    {
        Main();
        Transform sign = GameObject.Find("Sign").transform;
        // With the sign at x = -3.9 the cube takes control. Moving the sign to x = -2 makes it the
        // nearer looked-at object without turning the head.
        sign.position = new Vector3(-3.9f, 1.8f, 0);
        Stare("DebugCube", 0.3f);
        Assert.Equal("DebugCube", InteractiveObject.getCio().name);
        sign.position = new Vector3(-2, 1.8f, 0);
        Run("wait 0.3");
        Assert.Equal("Sign", InteractiveObject.getCio().name);
    }

    [Fact]
    public void FlickAxisMagnetAndButtonsFireTheTriggersOfTheObjectInControl()
    {
        Main();
        Stare("DebugCube", 0.3f);
        int mark = Mark;
        Flick(-15);
        Flick(15);
        Run("axis Tilting 1", "wait 0.1", "axis Tilting 0", "wait 0.4");
        Run("magnet", "wait 0.5", "send Controller btnL", "wait 0.5", "send Controller btnR", "wait 0.5");
        // The six inputs map in order as: right flick (-15) SEC, left flick (15) PRI, Tilting axis
        // SEC, magnet SEC, btnL PRI, btnR SEC.
        var fired = Regex.Matches(Since(mark), @"(PRI|SEC)_ACTION::DebugCube").Select(m => m.Groups[1].Value);
        Assert.Equal(new[] { "SEC", "PRI", "SEC", "SEC", "PRI", "SEC" }, fired);
    }

    [Fact]
    public void AFlickFiresOnlyWithinTheThresholdsOfTheSensitivity()
    {
        Main();
        Stare("DebugCube", 0.3f);
        int mark = Mark;
        // At medium sensitivity a -9 roll is too small and a -15 roll held for 1.2 s is too slow,
        // so neither fires. At HIGH the same -9 roll fires.
        Flick(-9);
        Flick(-15, 1.2f);
        Assert.DoesNotContain("_ACTION", Since(mark));
        GameSettings.setFlickSensitivity(Controller.FLICK_SENS.HIGH);
        Flick(-9);
        Assert.Contains("SEC_ACTION::DebugCube", Since(mark));
    }

    [Fact]
    public void RightTriggerWithNothingInSightWalksThenFastThenWalkAndLookingDownHalts()
    {
        Main();
        Head(0, 90);
        // With the avatar locked, the magnet starts walking but x stays 0. Once unlocked, one
        // second of walking covers 0.6 to 0.8. A second pull walks fast and covers 1.3 to 1.6 in a
        // second, and a third goes back to walking.
        Run("magnet", "wait 1");
        Assert.True(Controller.isWalking());
        Assert.Equal(0f, Controller.getPosition().x);
        Controller.lockAvatar(false);
        Run("magnet", "wait 1");
        float walked = Controller.getPosition().x;
        Assert.InRange(walked, 0.6f, 0.8f);
        Run("magnet", "wait 1");
        Assert.True(Controller.isWalkingFast());
        Assert.InRange(Controller.getPosition().x - walked, 1.3f, 1.6f);
        Run("magnet", "wait 0.5");
        Assert.True(Controller.isWalking());
        // Pitch 50 looks down, which halts the player, and x stays put from then on.
        Head(50, 90);
        Run("wait 0.2");
        Assert.True(Controller.isStill());
        float stopped = Controller.getPosition().x;
        Run("wait 0.5");
        Assert.Equal(stopped, Controller.getPosition().x);
    }

    [Fact]
    public void DebugCubeLogsTrigOnStareAndSignIsOnlyNamedWithinItsDistance()
    {
        Main();
        int mark = Mark;
        Stare("DebugCube", 1.5f);
        Assert.Contains("TRIG", Since(mark));
        // After a teleport to z = 2 the sign is too far away to take control, so its hint is not
        // shown.
        Run("send Controller teleport 0 0 2");
        Stare("Sign", 0.5f);
        Assert.True(InteractiveObject.isDefaultCio());
        Assert.DoesNotContain("Old sign", Show());
    }
}
