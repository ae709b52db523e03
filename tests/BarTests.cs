/*
 * Exercises the fast-access bar through the Play helpers. Each test starts the main scene and
 * opens the bar by staring at its Icon for 0.6 s. It then picks items, turns the head or moves the
 * player, and checks the bar's state, the yaw of UnityAxis, the menu, the dialog on screen or the
 * debug pane.
 */
using UnityEngine;
using Xunit;

public class BarTests : Play
{
    /* stares at an item of the open bar until the bar closes, then looks up */
    void Pick(string item)
    {
        Stare(item, 0.3f);
        // Up to 20 waits of 0.05 s give the bar one second to close after the item triggers, and
        // the loop ends as soon as it has closed.
        for (int i = 0; i < 20 && FastAccessBarControl.isOn(); i++) Run("wait 0.05");
        // Turns the gaze 20 degrees up, off the bar, before the next step.
        Head(-20, 0);
        Run("wait 0.1");
    }

    [Fact]
    public void StaringAtTheBarIconOpensItsItemsThatTurnOpenTheMenuShowTheInventoryAndRecenter()
    {
        Main();
        Stare("Icon", 0.6f);
        Assert.True(FastAccessBarControl.isOn());
        Pick("TurnRight");
        Assert.False(FastAccessBarControl.isOn());
        // TurnRight yaws the view by 24 degrees and TurnLeft takes it back to 0.
        Assert.Equal(24f, GameObject.Find("UnityAxis").transform.eulerAngles.y, 2);
        Stare("Icon", 0.6f);
        Pick("TurnLeft");
        Assert.Equal(0f, GameObject.Find("UnityAxis").transform.eulerAngles.y, 2);
        Stare("Icon", 0.6f);
        Pick("Menu");
        Assert.True(WEMenuControl.isActive());
        Assert.False(FastAccessBarControl.isOn());
        WEMenuControl.clear();
        Stare("Icon", 0.6f);
        Pick("Inventory");
        Run("wait 1.6");
        // The Inventory item answers with a dialog that is gone 3.1 s after the pick.
        Assert.Contains("TextZone: Sorry...\\nYou'll have to wait for the game...", Show());
        Assert.Contains("CharSprite: ms_neutral", Show());
        Run("wait 1.5");
        Assert.False(DialogControl.hasDialog());
        // The view is yawed 40 degrees first so that Recenter has something to undo: both the
        // UnityAxis yaw and the controller azimuth come back to north.
        UnityControl.dy(40);
        Stare("Icon", 0.6f);
        Stare("Recenter", 0.8f);
        Assert.Equal(0f, GameObject.Find("UnityAxis").transform.eulerAngles.y, 2);
        // eulerDeltaFixed lets an azimuth of 359.8 count as -0.2 and pass.
        Assert.InRange(UTILS.eulerDeltaFixed(Controller.getAzimuth(), 0), -0.5f, 0.5f);
    }

    [Fact]
    public void TheBarClosesWhenLookingAwayUpOrWalkingOffButNotAcrossNorth()
    {
        Main();
        Head(0, -10);
        Run("wait 0.2");
        Stare("Icon", 0.6f);
        // Pitch 56 looks down. Going from yaw -10 across north to 10 leaves the bar open, while
        // yaw 35 closes it, looking down or level.
        Head(56, 10);
        Run("wait 0.2");
        Assert.True(FastAccessBarControl.isOn());
        Head(56, 35);
        Run("wait 0.2");
        Assert.False(FastAccessBarControl.isOn());
        Stare("Icon", 0.6f);
        Head(0, 35);
        Run("wait 0.2");
        Assert.False(FastAccessBarControl.isOn());
        Stare("Icon", 0.6f);
        Assert.True(FastAccessBarControl.isOn());
        // Moving half a unit back closes the bar as well.
        Controller.teleport(new Vector3(0, 0, -0.5f));
        Run("wait 0.1");
        Assert.False(FastAccessBarControl.isOn());
    }

    [Fact]
    public void LookingAtTheBarIconForTwoSecondsOpensTheDebugPaneThatClosesWhenTriggered()
    {
        Main();
        // A stare of more than two seconds opens the debug pane instead, and the pane names the
        // scene.
        Stare("Icon", 2.5f);
        Assert.Contains("Text-title: DEBUG", Show());
        Assert.Contains("<b>Scene</b>: Main", Show());
        Choose("Debug");
        Assert.False(WEMenuControl.isActive());
    }
}
