/*
 * Persists player settings in PlayerPrefs and applies them to the graphics, VR SDK, input and
 * music subsystems. Awake writes defaults on first run, then applies quality, the SDK options and
 * flick sensitivity. Start records the start time, applies music and picks effect or direct
 * rendering. The static setters and switches can then be called from anywhere. Changes to graphics
 * quality are raised through the static Handlers event.
 */
using UnityEngine;


public class GameSettings : MonoBehaviour
{
    public bool boot_SDK = true;
    public delegate void SettingsEventHandler(SETTING_EVENT e);
	public static event SettingsEventHandler Handlers;
	/// <summary>
	/// Raised before the new value is saved, so handlers reading isHighGfxQ during the event still
	/// see the old setting.
	/// </summary>
	protected static void OnChanged (SETTING_EVENT e)
	{
		if (Handlers != null)
		{
			Debug.Log ("EVENT::" + e);
			Handlers (e);
		}
	}

    static bool android = true;
    static string WEINIT_KEY = "WEINIT_KEY_0";
    const string HIGH_GFX_Q_KEY = "highgfxquality";
    const string NO_BG_MUSIC_KEY = "nobgmusic";
    /// <summary>
    /// The "no..." keys store 0 for enabled. PlayerPrefs.GetInt returns 0 for a missing key, so an
    /// unset feature reads as enabled.
    /// </summary>
    const string NO_FIXDRIFT_KEY = "nofixdrift";
    const string NO_STEREO_KEY = "nostereo";
    const string NO_DISTCORR_KEY = "nodistcorrection";
    const string FLICK_SENS_KEY = "flicksensitivity";
    const string GFXQUAL_KEY = "qualitysetting";
    const string STARTC_KEY = "startcount";

    void Awake()
    {

        Debug.Log("Awakening level " + APIGateway.UnityLevelName());
        APIGateway.CardboardForceDirectRendering();


        // First run only: defaults are written and the marker key is set so this block is skipped
        // afterwards.
        if (!PlayerPrefs.HasKey(WEINIT_KEY))
        {
            enableHighQGfx(false);
            setStereorender(false);
            setDistCorrection(true);
            setFixDrift(false);

            setProperty(WEINIT_KEY, true);
            setFlickSensitivity(Controller.FLICK_SENS.MED);


        }
        Debug.Log("Gfx level "+ APIGateway.UnityGfxGetCurrentQuality());
        // Reapplied on every load so the hardware anti-aliasing setting matches the stored
        // quality.
        enableHighQGfx(isHighGfxQ());
        
        if (boot_SDK)
        {
            
            APIGateway.CardboardInit();
            APIGateway.CardboardVREnabled(isStereoRender());
            APIGateway.CardboardFixDrift(isFixDrift());
            APIGateway.CardboardDistCorrection(isDistCorrection());
        }
        
        setFlickSensitivity(getFlickSensitivity());
    }

    void Start()
    {
        Debug.Log("Starting level " + APIGateway.UnityLevelName());
        // The stored string is read back by getLastStart to measure time since this start.
        PlayerPrefs.SetString("laststart", UTILS.getRealWorldTimeMS() + "");
        setBGMusic(isBGMusicEnabled());
        // Tied to enableHighQGfx: high quality sets hardware AA to 0, which selects effect
        // rendering here, and low quality sets AA to 4, which selects direct rendering.
        if (mustRenderGfxEffects())
            APIGateway.CardboardForceEffectRendering();
        else
            APIGateway.CardboardForceDirectRendering();
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneBoot.requestBootScreen();
            APIGateway.UnityExit();
        }
    }

    public static void setProperty(string name, BOOL3 b)
    {
        PlayerPrefs.SetInt(name, (int)b);
        PlayerPrefs.Save();
    }

    public static BOOL3 getProperty(string name)
    {
        // The cast maps stored -1, 0 and 1 to NO, DEFAULT and YES; a missing key reads as DEFAULT.
        return (BOOL3)PlayerPrefs.GetInt(name);
    }

    public static void setProperty(string name, bool b)
    {
        PlayerPrefs.SetInt(name, b ? 1 : 0);
        PlayerPrefs.Save();
    }
    public static bool getBoolProperty(string name)
    {
        // Only a stored 1 counts as true, so a missing key reads false.
        return PlayerPrefs.GetInt(name) == 1;
    }
    public static void removeProperty(string name)
    {
        PlayerPrefs.DeleteKey(name);
    }


    public static void switchStereo()
    {
        bool b = !isStereoRender();
        setStereorender(b);
        APIGateway.CardboardVREnabled(b);
        // The view is recentred after toggling stereo.
        Controller.Recenter();
    }
    public static void switchFixDrift()
    {
        bool b = !isFixDrift();
        setFixDrift(b);
        APIGateway.CardboardFixDrift(b);

    }

    public static void enableStereo()
    {
        setStereorender(true);
        APIGateway.CardboardVREnabled(true);
    }

    public static void disableStereo()
    {
        setStereorender(false);
        APIGateway.CardboardVREnabled(false);

    }

    public static bool isAndroid()
    {
        return android;
    }
    public static void safeMode()
    {
        Debug.LogWarning("SAFE MODE");
        enableHighQGfx(false);
        setFixDrift(false);
        setDistCorrection(false);

    }

    public static long getLastStart()
    {
        string s = PlayerPrefs.GetString("laststart");
        // If no start has been stored, the empty string makes this return the full current
        // real-world time.
        return UTILS.getRealWorldTimeMS() - (s.Equals(string.Empty) ? 0 : long.Parse(s));
    }

    public static bool mustRenderGfxEffects()
    {
        return APIGateway.UnityHardwareAA() == 0;
    }

    public static void enableHighQGfx(bool b)
    {
        OnChanged(b ? SETTING_EVENT.HIGH_GRAPHICS_QUALITY : SETTING_EVENT.LOW_GRAPHICS_QUALITY);
        setProperty(HIGH_GFX_Q_KEY, b);
        APIGateway.UnitySetHardwareAA(b ? 0 : 4);
    }


    public static bool isHighGfxQ()
    {
        return getBoolProperty(HIGH_GFX_Q_KEY);
    }

    public static bool isBGMusicEnabled()
    {
        return PlayerPrefs.GetInt(NO_BG_MUSIC_KEY) == 0;
    }

    public static bool isFixDrift()
    {
        return PlayerPrefs.GetInt(NO_FIXDRIFT_KEY) == 0;
    }

    static void setFixDrift(bool b)
    {
        PlayerPrefs.SetInt(NO_FIXDRIFT_KEY, b ? 0 : 1);
        PlayerPrefs.Save();
    }

    public static bool isStereoRender()
    {
        return PlayerPrefs.GetInt(NO_STEREO_KEY) == 0;
    }

    public static void setStereorender(bool b)
    {
        PlayerPrefs.SetInt(NO_STEREO_KEY, b ? 0 : 1);
        PlayerPrefs.Save();
    }

    public static bool isDistCorrection()
    {
        return PlayerPrefs.GetInt(NO_DISTCORR_KEY) == 0;
    }
    public static void setDistCorrection(bool b)
    {
        PlayerPrefs.SetInt(NO_DISTCORR_KEY, b ? 0 : 1);
    }
    public static void enableDistCorrection()
    {
        PlayerPrefs.SetInt(NO_DISTCORR_KEY, 0);
        PlayerPrefs.Save();
        APIGateway.CardboardDistCorrection(true);
    }

    public static void disableDistCorrection()
    {
        PlayerPrefs.SetInt(NO_DISTCORR_KEY, 1);
        PlayerPrefs.Save();
        APIGateway.CardboardDistCorrection(false);
    }

    public static Controller.FLICK_SENS getFlickSensitivity()
    {
        Controller.FLICK_SENS fs = Controller.FLICK_SENS.MED;
        // Stored values that match VLOW, LOW or HIGH come back as they are; any other value gives
        // MED.
        switch ((Controller.FLICK_SENS)PlayerPrefs.GetInt(FLICK_SENS_KEY))
        {
            case Controller.FLICK_SENS.VLOW:
                fs = Controller.FLICK_SENS.VLOW;
                break;
            case Controller.FLICK_SENS.LOW:
                fs = Controller.FLICK_SENS.LOW;
                break;
            case Controller.FLICK_SENS.HIGH:
                fs = Controller.FLICK_SENS.HIGH;
                break;
        }
        return fs;
    }

    public static void setFlickSensitivity(Controller.FLICK_SENS sens)
    {
        // The controller is updated before the value is persisted.
        Controller.setFlickSensitivity(sens);
        PlayerPrefs.SetInt(FLICK_SENS_KEY, (int)sens);
        PlayerPrefs.Save();
    }

    public static void setBGMusic(bool enabled)
    {
        if (enabled)
            MusicControl.play();
        else
            MusicControl.pause();
        PlayerPrefs.SetInt(NO_BG_MUSIC_KEY, (enabled ? 0 : 1));
        PlayerPrefs.Save();
    }

    [System.Obsolete]
    public static void applyGfxQuality(int i)
    {
        PlayerPrefs.Save();
    }
    [System.Obsolete]
    static void setGfxQuality(int i)
    {
        PlayerPrefs.SetInt(GFXQUAL_KEY, i);
        PlayerPrefs.Save();
    }

    [System.Obsolete]
    public static int getGfxQuality()
    {
        int res = PlayerPrefs.GetInt(GFXQUAL_KEY);
        // An index beyond the defined quality levels falls back to level 0.
        if (res >= QualitySettings.names.Length)
            return 0;
        return res;
    }
    [System.Obsolete]
    static bool isReset()
    {
        // Counts quick restarts on scene 0. A count of 0 becomes 1. A count of 1 becomes 2 if
        // getLastStart is at most 15000, otherwise the key is deleted. A later call that finds 2
        // deletes the key and returns true. Any other scene clears the counter.
        if (APIGateway.UnityLoadedScene() != 0)
        {
            PlayerPrefs.DeleteKey(STARTC_KEY);
            return false;
        }
        else
        {
            int value = PlayerPrefs.GetInt(STARTC_KEY);
            if (value == 2)
            {
                PlayerPrefs.DeleteKey(STARTC_KEY);
                return true;
            }
            if (value == 0)
            {
                PlayerPrefs.SetInt(STARTC_KEY, 1);
            }
            else if (getLastStart() > 15000)
            {
                PlayerPrefs.DeleteKey(STARTC_KEY);
                return false;
            }
            else
            {
                PlayerPrefs.SetInt(STARTC_KEY, ++value);
                return false;
            }
        }
        return false;
    }
}

public enum BOOL3
{
    NO = -1,
    DEFAULT = 0,
    YES = 1
}

public enum SETTING_EVENT
{
    HIGH_GRAPHICS_QUALITY,
    LOW_GRAPHICS_QUALITY
}
