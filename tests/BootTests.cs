/*
 * Tests the boot scene and what a launch stores. Launch builds a new Session, the test sends it
 * commands (a message to a scene object, a key, a wait), then reads the screen with Show, stored
 * preferences with Pref, and the engine's scene and VR state. A second Launch in the same test
 * uses the same preferences file, so it shows what lasts between launches. The file is new for
 * each test.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BootTests : Play
{
    [Fact]
    public void BootShowsTheVersionPlaysMusicAndChoosing3DLoadsTheMainScene()
    {
        Launch();
        Run("wait 0.05");
        Assert.Contains("Version: Whispering Eons 1.0", Show());
        Assert.True(MusicControl.isPlaying());
        // Choosing basic3d shows the loading text and stores MODE_OK = 1 and nostereo = 1 at once,
        // but the scene only changes between 0.05 s and 0.15 s later.
        Run("send SceneBoot basic3d");
        Assert.Contains("HeaderText2: Now loading...", Show());
        Assert.Equal(1, Pref("MODE_OK"));
        Assert.Equal(1, Pref("nostereo"));
        Run("wait 0.05");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Run("wait 0.1");
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void SideBySideIsStoredALaterLaunchGoesStraightToMainAndEscapeClearsAndQuits()
    {
        Launch();
        // sbs stores nostereo = 0 and turns stereo VR on.
        Run("send SceneBoot sbs", "wait 0.2");
        Assert.Equal(0, Pref("nostereo"));
        Assert.True(APIGateway.isCardboardVREnabled());
        Launch();
        Run("wait 0.05");
        // With MODE_OK stored, the next launch skips the boot scene and is at build index 1 within
        // 0.05 s.
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Run("key Escape", "wait 0.1");
        Assert.True(game.Quit);
        // Escape deletes the stored preferences before quitting, and quit is the last line of the
        // log.
        Assert.False(PlayerPrefs.HasKey("MODE_OK"));
        Assert.EndsWith("quit\n", log.ToString());
    }

    [Fact]
    public void SafeModeTurnsOffPostFxDriftFixAndDistortionCorrection()
    {
        Launch();
        GameSettings.enableHighQGfx(true);
        GameSettings.switchFixDrift();
        // Clicking the version text turns off post-FX, drift fix and distortion correction, even
        // though the first two were just switched on.
        Run("send Version OnClick");
        Assert.Contains("Version: SAFE MODE Activated", Show());
        Assert.False(GameSettings.isHighGfxQ());
        Assert.False(GameSettings.isFixDrift());
        Assert.False(GameSettings.isDistCorrection());
    }

    [Fact]
    public void FirstLaunchDefaultsAreAppliedAndStoredSettingsLastBetweenLaunches()
    {
        Main();
        // The first launch sets WEINIT_KEY_0 = 1, 4x antialiasing, a mono view, no drift fix,
        // distortion correction, medium flick sensitivity and music.
        Assert.Equal(1, Pref("WEINIT_KEY_0"));
        Assert.Equal(4, QualitySettings.antiAliasing);
        Assert.False(APIGateway.isCardboardVREnabled());
        Assert.False(APIGateway.isCardboardFixDriftEnabled());
        Assert.True(APIGateway.isCardboardDistCorrectionEnabled());
        Assert.Equal(Controller.FLICK_SENS.MED, GameSettings.getFlickSensitivity());
        Assert.NotEqual(string.Empty, PlayerPrefs.GetString("laststart"));
        Assert.True(MusicControl.isPlaying());
        GameSettings.setBGMusic(false);
        GameSettings.enableHighQGfx(true);
        GameSettings.switchFixDrift();
        GameSettings.setFlickSensitivity(Controller.FLICK_SENS.HIGH);
        Launch();
        Run("wait 0.1");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.False(MusicControl.isPlaying());
        // High-quality graphics leave hardware antialiasing at 0, and the stored HIGH sensitivity
        // sets zsensitivity to 8 on the next launch.
        Assert.Equal(0, QualitySettings.antiAliasing);
        Assert.True(APIGateway.isCardboardFixDriftEnabled());
        Assert.Equal(8f, Controller.zsensitivity);
    }
}
