/*
 * Defines gaze-interactive objects built on InteractiveObject and SimpleInteractiveObject.
 * IOCustom takes its name, top hint and trigger distance from inspector fields. IODefault returns
 * null hints and uses the right tilt to change walking speed. IODefaultVoid is the same but is
 * never ready. IOMenu rides along with the camera and opens or closes the menu when stared at.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class IOCustom : InteractiveObject
{
    [Tooltip("Object name")]
    public string _displayname = "NaN";
    [Tooltip("Top text")]
    public string toptext = string.Empty;
    [Tooltip("Trigger distance")]
    public float _distance = 4f;

    public override string getIOId()
    {
        return _displayname;
    }
    public override string getLeftHint()
    {
        return string.Empty;
    }
    public override string getRightHint()
    {
        return string.Empty;
    }
    public override string getTopHint()
    {
        return toptext;
    }
    public override string getBottomHint()
    {
        return string.Empty;
    }
    public override string getSightHint()
    {
        return getIOId();
    }
    public override void onControl()
    {

    }
    public override void onRelease()
    {

    }
    public override void ioStart()
    {
        // The inspector distance is applied only here, so changing _distance after start has no
        // effect.
        setDistance(_distance);
        ready = true;
    }
    public override void onLook(long ms)
    {

    }
    public override void ioUpdate()
    {
    }
    public override void onLeftTilt()
    {
    }

    public override void onRightTilt()
    {

    }
}

public class IODefault : InteractiveObject
{

    public override string getIOId()
    {
        return this.ToString();
    }
    public override string getLeftHint()
    {
        return null;
    }
    public override string getRightHint()
    {
        return null;
    }
    public override string getTopHint()
    {
        return null;
    }
    public override string getBottomHint()
    {
        return null;
    }
    public override string getSightHint()
    {
        return null;
    }
    public override void onControl()
    {

    }
    public override void onRelease()
    {

    }
    public override void ioStart()
    {
        ready = true;
    }
    public override void onLook(long ms)
    {

    }
    public override void ioUpdate()
    {
    }
    public override void onLeftTilt()
    {
    }

    public override void onRightTilt()
    {
        // Right tilt cycles the gait: still goes to walk, walk goes to fast walk, and fast walk
        // drops back to walk.
        if (Controller.isStill())
        {
            Controller.Walk();
        }
        else if (Controller.isWalking())
        {
            Controller.WalkFast();
        }
        else if (Controller.isWalkingFast())
        {
            Controller.Walk();
        }
    }
}

public class IODefaultVoid : IODefault
{
    public override void ioStart()
    {
        // Overrides only readiness, so this variant keeps every IODefault behaviour but is never
        // marked ready.
        ready = false;
    }
}

public class IOMenu : SimpleInteractiveObject
{
    Renderer r;
    static Vector3 v = new Vector3(0, -1.36f, 0.3f);

    public override string getIOId()
    {
        return WEMenuControl.isActive() ? "Close menu" : "Open menu";
    }
    public override void ioStart()
    {
        setStareTilt(true);
        setStareTime(MED_STARE_TIME);
        r = GetComponent<Renderer>();
        // The button is parented to the camera parent at a fixed offset below the camera.
        transform.SetParent(Controller.getCameraParent());
        transform.localPosition = Controller.getCameraTransform().localPosition + v;
    }
    public override void ioUpdate()
    {
        // Readiness and visibility last only while the object stays under the camera parent, so
        // reparenting it elsewhere hides it.
        ready = transform.parent.Equals(Controller.getCameraParent());
        r.enabled = ready;
        if (!ready)
            return;
    }
    public override void onLeftTilt()
    {
    }
    public override void onRightTilt()
    {
    }

    public override void onStared()
    {
        // A stare toggles the menu: an open menu stack is cleared, otherwise the start menu is
        // pushed; both branches fetch the "MenuBipAudio" instance.
        if (WEMenuControl.isActive())
        {
            WEMenuControl.clear();
            APIGateway.UnityGetInstance("MenuBipAudio");
        }
        else
        {
            WEMenuControl.stack(Menu.getStartMenu());
            APIGateway.UnityGetInstance("MenuBipAudio");
        }
    }


}
