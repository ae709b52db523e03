/*
 * Puts the Unity engine calls and the Cardboard VR SDK calls the game uses behind static methods
 * of one class: scenes, resources, quality settings, application exit and the headset. The Unity
 * methods keep no state of their own and each forwards to SceneManager, Resources,
 * QualitySettings, Camera or Application. The Cardboard methods read and set properties of the
 * single Cardboard.SDK instance, and each getter gives back what the matching setter stored. The
 * head rotation and position are read from Cardboard.SDK.HeadPose, which CardboardUpdateState
 * refreshes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The game's one door to Unity and to the Cardboard SDK.
/// </summary>
public class APIGateway
{
    /* Unity */
    public static void UnityDestroy(GameObject go)
    {
        Object.Destroy(go);
    }

    public static void UnityCamerasHDR(bool b)
    {
        // Camera.allCameras holds only the enabled cameras, so a camera enabled later keeps its
        // own HDR setting.
        foreach (Camera c in Camera.allCameras)
        {
            c.hdr = b;
        }
    }

    public static void UnityStartScene(int i)
    {
        SceneManager.LoadScene(i);
    }

    public static void UnityStartNextScene()
    {
        // Loads the scene after the active one in build order, so build index 0 leads to 1.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public static string UnityLevelName()
    {
        return SceneManager.GetActiveScene().name;
    }

    public static int UnityLoadedScene()
    {
        return SceneManager.GetActiveScene().buildIndex;
    }

    public static GameObject UnityGetInstance(string name)
    {
        // The as cast gives null when the loaded asset is not a GameObject.
        return Object.Instantiate(Resources.Load(name)) as GameObject;
    }

    public static Object UnityGetObject(string name)
    {
        return Resources.Load(name);
    }

    public static Material UnityLoadMaterial(string name)
    {
        return Resources.Load<Material>(name);
    }

    public static Font UnityLoadFont(string name)
    {
        return Resources.Load<Font>(name);
    }

    public static void UnityExit()
    {
        Application.Quit();
    }

    public static int UnityHardwareAA()
    {
        return QualitySettings.antiAliasing;
    }

    public static void UnitySetHardwareAA(int i)
    {
        // Unity takes 0, 2, 4 or 8 samples here.
        QualitySettings.antiAliasing = i;
    }

    public static int UnityGfxGetCurrentQuality()
    {
        return QualitySettings.GetQualityLevel();
    }

    /* Cardboard */
    public static void CardboardInit()
    {
        Debug.Log("VR SDK: " + Cardboard.SDK.name + " " + Cardboard.SDK.Profile);
    }

    public static void CardboardVREnabled(bool b)
    {
        Cardboard.SDK.VRModeEnabled = b;
    }

    public static bool isCardboardVREnabled()
    {
        return Cardboard.SDK.VRModeEnabled;
    }

    public static void CardboardFixDrift(bool b)
    {
        Cardboard.SDK.AutoDriftCorrection = b;
    }

    public static bool isCardboardFixDriftEnabled()
    {
        return Cardboard.SDK.AutoDriftCorrection;
    }

    public static void CardboardDistCorrection(bool b)
    {
        Cardboard.SDK.EnableDistortionCorrection = b;
    }

    public static bool isCardboardDistCorrectionEnabled()
    {
        return Cardboard.SDK.EnableDistortionCorrection;
    }

    /* distortion drawn through Unity's image effects, so that post effects apply */
    public static void CardboardForceEffectRendering()
    {
        Cardboard.SDK.NativeDistortionCorrection = false;
    }

    public static void CardboardForceDirectRendering()
    {
        Cardboard.SDK.NativeDistortionCorrection = true;
    }

    public static bool CardboardMagnetPulled()
    {
        return Cardboard.SDK.Triggered;
    }

    public static void CardboardRecenter()
    {
        Cardboard.SDK.Recenter();
    }

    public static void CardboardUpdateState()
    {
        // Refreshes HeadPose, so call it in a frame before CardboardRotation and
        // CardboardPosition.
        Cardboard.SDK.UpdateState();
    }

    public static Quaternion CardboardRotation()
    {
        return Cardboard.SDK.HeadPose.Orientation;
    }

    public static Vector3 CardboardPosition()
    {
        return Cardboard.SDK.HeadPose.Position;
    }
}
