/*
 * Drives the fast access bar, a gaze menu that waits by the camera while closed and stays fixed in
 * the world while open. FastAccessBarControl keeps static state shared by all the bar's buttons.
 * Its Update closes the bar when the player looks away, looks down, moves off or takes the camera
 * off the head. The SimpleInteractiveObject buttons read isOn or isReady to become active, and
 * most close the bar after acting.
 */
using System;
using UnityEngine;

public class FastAccessBarControl : MonoBehaviour
{
    static Animator a;
    static Transform t;
    static bool on = false;
    static float _y = 0;
    static Vector3 v = new Vector3(0, -1.2f, 0.8f);
    static Vector3 r = new Vector3(47, 0, 180);
    static bool ready = false;
    void Awake()
    {
        // Static references are set from whichever instance wakes last; the static methods act on
        // that bar.
        a = GetComponent<Animator>();
        t = transform;
    }

    void Start()
    {
        // Attaching waits 0.1 through runIn, and the animator is then synced to the current on
        // state.
        SceneUtils.PROXY.runIn(0.1f, () =>
        {
            attach();
            a.SetBool("OPEN", on);
        });
    }
    void Update()
    {
        if (isOn())
        {
            if (!Controller.isCameraOnHead())
            {
                SwitchOFF();
            }
            else if (Controller.getElevation() < 20)
            {
                SwitchOFF();
            }
            else if (Mathf.Abs(UTILS.eulerDeltaFixed(Controller.getAzimuth(), transform.localRotation.eulerAngles.y)) > 30)
            {
                SwitchOFF();
            }
            else if (distance() > 1.1f)
            {
                Debug.Log("FABAR::OFF_DISTANCE:" + distance());
                SwitchOFF();
            }
        }
    }

    void FixedUpdate()
    {
        // A closed bar that has been detached is pulled back under the camera on the next physics
        // step.
        if (!isOn() && transform.parent == null)
            _attach();
    }
    private float distance()
    {
        return Vector3.Distance(transform.position, Controller.getPlayerTransform().position);
    }


    static void detach()
    {

        t.SetParent(null);
    }
    static void _attach()
    {
        t.SetParent(Controller.getCameraParent());
        t.localPosition = Controller.getCameraTransform().localPosition + v;
        t.localRotation = Quaternion.identity;
        // r is a static shared vector; its y is overwritten with the current azimuth so the bar
        // faces where the player is looking.
        r.y = Controller.getAzimuth();
        t.eulerAngles = r;
    }
    public void attach()
    {
        _attach();
    }
    public static bool isOn()
    {
        return on;
    }
    public static bool isReady()
    {
        return ready;
    }
    public static void setReady(bool b)
    {
        ready = b;
    }

    public static void Switch()
    {
        if (isOn())
        {
            SwitchOFF();
        }
        else
        {
            SwitchON();
        }
    }


    public static void SwitchOFF()
    {
        on = false;
        a.SetBool("OPEN", on);
    }
    public static void SwitchON()
    {
        // Opening detaches the bar so it stays where it was while the head moves; closing leaves
        // reattachment to FixedUpdate.
        detach();
        on = true;
        a.SetBool("OPEN", on);
        APIGateway.UnityGetInstance("MenuBipAudio");
    }

}
public class IOFAB : SimpleInteractiveObject
{
    bool dbtriggered;
    Renderer r;
    Animator a;


    public override string getIOId()
    {
        return string.Empty;
    }

    public override void ioStart()
    {
        setStareTime(VFAST_STARE_TIME);
        r = GetComponent<Renderer>();
        setDistance(2f);
    }
    public override void ioUpdate()
    {
        // The toggle button shows only when the bar is marked ready and the camera is on the head.
        ready = FastAccessBarControl.isReady() && Controller.isCameraOnHead();
        r.enabled = ready;
    }
    public override void onLeftTilt()
    {

    }

    public override void onRightTilt()
    {
    }

    public override void onRelease()
    {
        dbtriggered = false;
    }

    public override void onControl()
    {
        setStareTilt(true);
    }

    public override void onLook(long ms)
    {
        // Holding the gaze for 2000 or more pushes the debug menu once; dbtriggered stops repeats
        // until onRelease resets it.
        if (ms < 2000 || dbtriggered)
            return;

        WEMenuControl.stack(Menu.getDebugMenu());
        dbtriggered = true;
    }


    public override void onStared()
    {
        // Stare tilt is turned on when this button gains control and off again after it toggles
        // the bar.
        FastAccessBarControl.Switch();
        setStareTilt(false);
    }

}

public class IOFABInventory : SimpleInteractiveObject
{
    public override string getIOId()
    {
        return "Inventory";
    }

    public override void ioStart()
    {
        setStareTilt(true);
        setStareTime(FAST_STARE_TIME);
    }
    public override void ioUpdate()
    {
        ready = FastAccessBarControl.isOn();
    }
    public override void onLeftTilt()
    {
    }
    public override void onRightTilt()
    {
    }

    public override void onStared()
    {
        FastAccessBarControl.SwitchOFF();
        // sendDialog refuses while another dialog runs, so the message may not appear.
        DialogControl.sendDialog(new Dialog(new[] { new SentenceText(CHAR.MICK, MOOD.NEUTRAL, "Sorry...\nYou'll have to wait for the game...") }));
    }
}

public class IOFABL : SimpleInteractiveObject
{
    public override string getIOId()
    {
        return "< Turn";
    }
    public override void ioStart()
    {
        setStareTilt(true);
        setStareTime(VFAST_STARE_TIME);
    }
    public override void ioUpdate()
    {
        ready = FastAccessBarControl.isOn();
    }
    public override void onLeftTilt()
    {
    }
    public override void onRightTilt()
    {
    }

    public override void onStared()
    {
        // Left turn passes -120 and the right button passes 120, and both close the bar.
        Controller.RotateView(0, -120);
        FastAccessBarControl.SwitchOFF();
    }
}


public class IOFABMenu : SimpleInteractiveObject
{
    public override string getIOId()
    {
        return WEMenuControl.isActive() ? "Close menu" : "Open menu";
    }
    public override void ioStart()
    {
        setStareTilt(true);
        setStareTime(FAST_STARE_TIME);
    }
    public override void ioUpdate()
    {
        ready = FastAccessBarControl.isOn();
    }
    public override void onLeftTilt()
    {
    }
    public override void onRightTilt()
    {
    }

    public override void onStared()
    {
        if (WEMenuControl.isActive())
        {
            WEMenuControl.clear();
        }
        else
        {
            WEMenuControl.stack(Menu.getStartMenu());
        }
        // The menu is toggled first and the bar is then closed.
        FastAccessBarControl.SwitchOFF();
    }
}


public class IOFABR : SimpleInteractiveObject
{
    public override string getIOId()
    {
        return "Turn >";
    }
    public override void ioStart()
    {
        setStareTilt(true);
        setStareTime(VFAST_STARE_TIME);
    }
    public override void ioUpdate()
    {
        ready = FastAccessBarControl.isOn();
    }
    public override void onLeftTilt()
    {
    }
    public override void onRightTilt()
    {
    }

    public override void onStared()
    {
        Controller.RotateView(0, 120);
        FastAccessBarControl.SwitchOFF();
    }
}
public class IOFABRecenter : SimpleInteractiveObject
{
    public override string getIOId()
    {
        return "Recenter view";
    }

    public override void ioStart()
    {
        setStareTilt(true);
        setStareTime(FAST_STARE_TIME);
    }
    public override void ioUpdate()
    {
        ready = FastAccessBarControl.isOn();
    }
    public override void onLeftTilt()
    {
    }
    public override void onRightTilt()
    {
    }

    public override void onStared()
    {
        // This button leaves the bar open after recentring.
        Controller.Recenter();
    }
}
