/*
 * Tests the in-game menu. Open starts the main scene, stares at MenuIcon for 1.2 s to open the
 * start menu, and chooses the given items in order. Choose stares at an item until the log names
 * it. The tests then check the menu state, stored preferences, Cardboard settings, camera effects
 * and quality settings, and Marked, which reads whether an item shows as selected.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class MenuTests : Play
{
    void Open(params string[] path)
    {
        Main();
        Stare("MenuIcon", 1.2f);
        foreach (string item in path) Choose(item);
    }

    [Fact]
    public void StaringAtTheMenuIconOpensTheStartMenuWhoseItemsNavigateWithABip()
    {
        Open();
        Assert.True(WEMenuControl.isActive());
        Assert.Contains("Text-title: Welcome", Show());
        Choose("Settings");
        // A choice spawns a copy of MenuBipAudio, which Instantiate names with (Clone).
        Assert.NotNull(GameObject.Find("MenuBipAudio(Clone)"));
        Assert.NotNull(Item("Audio"));
        Choose("Back");
        Choose("Extras");
        Choose("Explore");
        Assert.False(WEMenuControl.isActive());
        Head(0, 90);
        // Explore closes the menu and leaves walking free: one second after a magnet pull facing
        // yaw 90, x is past 0.5.
        Run("wait 0.1", "magnet", "wait 1");
        Assert.True(Controller.getPosition().x > 0.5f);
    }

    [Fact]
    public void CloseUnlocksExitQuitsAndPanesCloseWhenTriggered()
    {
        Open("Close");
        Assert.False(WEMenuControl.isActive());
        // After Close, the help pane is put on the menu stack directly, and choosing its Help item
        // closes it.
        WEMenuControl.stack(Menu.getHelpMenu());
        Assert.Contains("Text-title: Help", Show());
        Choose("Help");
        Assert.False(WEMenuControl.isActive());
        Stare("MenuIcon", 1.2f);
        Choose("Exit");
        Assert.True(game.Quit);
    }

    [Fact]
    public void AudioMenuPausesAndPlaysTheMusicAndStoresIt()
    {
        Open("Settings", "Audio", "Disabled");
        Assert.False(MusicControl.isPlaying());
        Assert.Equal(1, Pref("nobgmusic"));
        Assert.True(Marked("Disabled"));
        Assert.False(Marked("Enabled"));
        Choose("Enabled");
        Assert.True(MusicControl.isPlaying());
        Assert.Equal(0, Pref("nobgmusic"));
    }

    [Fact]
    public void VrMenuSwitchesStereoWithARecenterDriftFixAndDistortionCorrection()
    {
        Main();
        // The view is yawed 24 degrees first, and turning stereo VR on recenters it, bringing the
        // azimuth back into 0..1.
        UnityControl.dy(24);
        Run("wait 0.1");
        Stare("MenuIcon", 1.2f);
        Choose("Settings");
        Choose("VR Mode");
        Choose("Stereo VR");
        Assert.True(APIGateway.isCardboardVREnabled());
        Assert.Equal(0, Pref("nostereo"));
        Assert.InRange(Controller.getAzimuth(), 0, 1);
        Choose("Fix drift");
        Assert.True(APIGateway.isCardboardFixDriftEnabled());
        Assert.Equal(0, Pref("nofixdrift"));
        Choose("Fix distortion");
        // Distortion correction starts on, so this choice turns it off and stores nodistcorrection
        // = 1. The no- keys hold 1 for off and 0 for on.
        Assert.False(APIGateway.isCardboardDistCorrectionEnabled());
        Assert.Equal(1, Pref("nodistcorrection"));
        Assert.True(Marked("Stereo VR"));
        Assert.False(Marked("Fix distortion"));
    }

    [Fact]
    public void PostFxAddsTheCameraEffectsAndHdrStandardRemovesThemAndDimLightToggles()
    {
        Open("Settings", "Gfx", "Post-FX");
        GameObject cam = Camera.main.gameObject;
        // Post-FX sets hardware antialiasing to 0, adds sun shafts, bloom, photographic
        // tonemapping and FXAA2 to the main camera, turns HDR on and animates the clouds. Standard
        // undoes each of these.
        Assert.Equal(0, QualitySettings.antiAliasing);
        Assert.NotNull(cam.GetComponent<SunShafts>());
        Assert.NotNull(cam.GetComponent<BloomOptimized>());
        Assert.Equal(Tonemapping.TonemapperType.Photographic, cam.GetComponent<Tonemapping>().type);
        Assert.Equal(AAMode.FXAA2, cam.GetComponent<Antialiasing>().mode);
        Assert.True(Camera.main.hdr);
        Assert.True(GameObject.Find("Clouds").GetComponent<Animator>().enabled);
        Choose("Standard");
        Assert.Equal(4, QualitySettings.antiAliasing);
        Assert.Null(cam.GetComponent<PostEffectsBase>());
        Assert.False(Camera.main.hdr);
        Assert.False(GameObject.Find("Clouds").GetComponent<Animator>().enabled);
        Assert.DoesNotContain("Player/Camera/Dimmer", Show());
        // Dim light is a toggle: the Dimmer appears and the pref becomes 1, then -1 when it is
        // chosen again.
        Choose("Dim light");
        Assert.Contains("Player/Camera/Dimmer", Show());
        Assert.Equal(1, Pref("PrefControlledBehaviour_dimmer"));
        Choose("Dim light");
        Assert.Equal(-1, Pref("PrefControlledBehaviour_dimmer"));
        // Loading scene 3 after these switches must not log a MissingReferenceException, which is
        // thrown when a destroyed behaviour is enabled or disabled.
        APIGateway.UnityStartScene(3);
        Run("wait 0.1");
        Assert.DoesNotContain("MissingReferenceException", log.ToString());
    }

    [Fact]
    public void FlickSensitivityMenuSetsTheControllerThresholdsStoredAndMarked()
    {
        Open("Extras", "Flick sens.", "HIGH");
        // HIGH gives zsensitivity 8 and tiltlatencymin 0 and stores 1. VLOW gives zback 5 and
        // stores -2. The marked item follows the choice.
        Assert.Equal(8f, Controller.zsensitivity);
        Assert.Equal(0, Controller.tiltlatencymin);
        Assert.Equal(1, Pref("flicksensitivity"));
        Assert.True(Marked("HIGH"));
        Assert.False(Marked("MED"));
        Choose("VLOW");
        Assert.Equal(5f, Controller.zback);
        Assert.Equal(-2, Pref("flicksensitivity"));
    }
}
