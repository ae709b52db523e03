// Stand-in for Google's Cardboard SDK for Unity (class Cardboard): no lenses, sensors or drawing.
// Its settings are kept, the head pose and the magnet pull come from the start (example/).
using UnityEngine;

public class Cardboard : MonoBehaviour
{
    static Cardboard sdk;
    static Vector3 pose;
    static float recenterYaw;
    static int magnetFrame = -1;

    public static Cardboard SDK
    {
        get
        {
            if (sdk == null) sdk = FindObjectOfType<Cardboard>();
            if (sdk == null) sdk = new GameObject("Cardboard").AddComponent<Cardboard>();
            return sdk;
        }
    }

    /* for the start: the head's pitch (down above 0), yaw and roll in degrees */
    public static void SetHeadPose(float pitch, float yaw, float roll) { pose = new Vector3(pitch, yaw, roll); }

    /* for the start: Triggered is true in the next frame */
    public static void PullMagnet() { magnetFrame = Time.frameCount + 1; }

    public bool VRModeEnabled { get; set; }
    public bool AutoDriftCorrection { get; set; } = true;
    public bool EnableDistortionCorrection { get; set; } = true;
    public bool NativeDistortionCorrection { get; set; } = true;
    /// <summary>
    /// Carries no viewer or screen data in this stub, unlike the SDK's CardboardProfile.
    /// </summary>
    public CardboardProfile Profile { get; } = new CardboardProfile();
    public HeadPose HeadPose { get; } = new HeadPose();
    public bool Triggered { get { return Time.frameCount == magnetFrame; } }

    /* the current heading becomes straight ahead */
    public void Recenter() { recenterYaw = pose.y; }

    public void UpdateState()
    {
        HeadPose.Orientation = Quaternion.Euler(pose.x, pose.y - recenterYaw, pose.z);
        HeadPose.Position = Vector3.zero;
    }
}

public class HeadPose
{
    public Quaternion Orientation { get; internal set; } = Quaternion.identity;
    public Vector3 Position { get; internal set; }
}

public class CardboardProfile
{
    public override string ToString() { return "Cardboard (stand-in viewer)"; }
}
