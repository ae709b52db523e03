/*
 * Runs one scripted dialog at a time. A Dialog holds the sentences in order and a cursor.
 * DialogControl pulls sentences from it in its throttled Update. Text sentences show a speaker
 * portrait and text; other sentences hide the UI and run a callback. sendDialog starts a dialog by
 * taking interaction control and locking the avatar, and both are released once the last
 * sentence's duration has passed. The dialog, text zone and speaker are static, so a second
 * request made while a dialog runs is refused.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fixed set of speakers; the private constructor stops other values being made, and Value is the
/// prefix of the speaker's portrait sprite names.
/// </summary>
public sealed class CHAR
{
    public static readonly CHAR
        SELF = new CHAR("self"),
        EDEN = new CHAR("eden"),
        MICK = new CHAR("ms");

    public string Value { get; private set; }
    private CHAR(string value) { Value = value; }
}

public class Dialog
{
    /// <summary>
    /// Sentences in play order; i indexes the next one to hand out, and ms stores the getMS time of
    /// the last hand-out.
    /// </summary>
    SentenceGeneric[] s;
    long ms;
    int i;

    public Dialog(SentenceGeneric[] s)
    {
        this.s = s;
    }

    public bool hasNext()
    {
        return i < s.Length;
    }
    /// <summary>
    /// Returns true if all dialog period is over
    /// </summary>
    public bool isOver()
    {
        // True once every sentence has been taken and the last one's duration times 1000 has
        // passed; for example, a duration of 2 needs a getMS difference of more than 2000.
        return !hasNext() && UTILS.getMS() - ms > (s[i - 1].duration * 1000);
    }
    /// <summary>
    /// Return true if period of last sentence is over.
    /// </summary>
    public bool isNextSentenceReady()
    {
        // The first sentence is always ready; each later one waits out the previous sentence's
        // duration, measured from the ms stamped in getNextSentence.
        return i == 0 || UTILS.getMS() - ms > (s[i - 1].duration * 1000);
    }
    public SentenceGeneric getNextSentence()
    {
        ms = UTILS.getMS();
        // The cursor advances without a bounds check, so callers test hasNext first, as Update
        // does.
        return s[i++];
    }
}

public class DialogControl : InteractiveObject
{
    /// <summary>
    /// Static, so sendDialog and hasDialog need no instance; it is set by sendDialog and cleared by
    /// releaseDialog.
    /// </summary>
    static Dialog dialog;
    long _ms = 0;
    SpriteRenderer charspriteself, charsprite;
    static TextControlTimed tc;
    Renderer bgsprite;
    static DialogControl _this;
    /// <summary>
    /// Update skips its work until more than 30 getMS units have passed since its last pass, so
    /// sentence timing is only checked at that step.
    /// </summary>
    static long sampdelay = 30;
    static CHAR who;

    DialogControl()
        : base()
    {
    }

    public static bool hasDialog()
    {
        return !(dialog == null);
    }
    void Start()
    {

        charsprite = GameObject.Find("CharSprite").GetComponent<SpriteRenderer>();
        charspriteself = GameObject.Find("CharSpriteSelf").GetComponent<SpriteRenderer>();
        tc = GameObject.Find("TextZone").GetComponent<TextControlTimed>();
        bgsprite = GameObject.Find("DialogBG").GetComponent<Renderer>();
        charsprite.enabled = false;
        charspriteself.enabled = false;
        bgsprite.enabled = false;
        tc.disable();
        setDisplayCube(false);
        // Only the first DialogControl to start becomes the owner that sendDialog and
        // releaseDialog pass to the control calls.
        if (_this == null)
            _this = this;
    }

    void Update()
    {

        if ((UTILS.getMS() - _ms) <= sampdelay)
            return;
        _ms = UTILS.getMS();
        if (dialog != null)
        {
            if (!dialog.hasNext())
            {
                if (dialog.isOver())
                {
                    Controller.lockAvatar(false);
                    who = null;
                    charsprite.enabled = false;
                    charspriteself.enabled = false;
                    bgsprite.enabled = false;
                    tc.disable();
                    releaseDialog();
                }
            }
            else
            {
                if (dialog.isNextSentenceReady())
                {

                    SentenceGeneric s = dialog.getNextSentence();
                    // A text sentence's portrait name joins the speaker and mood values with an
                    // underscore; for CHAR.EDEN it is "eden_" followed by the mood value.
                    if (s is SentenceText)
                    {
                        SentenceText _s = s as SentenceText;
                        Sprite spr = UTILS.getSprite(_s.who.Value + "_" + _s.mood.Value, 0);
                        who = _s.who;
                        bgsprite.enabled = true;
                        tc.display(" ");
                        // The player's own lines use the separate self renderer; every other
                        // speaker uses charsprite.
                        if (_s.who.Value.Equals(CHAR.SELF.Value))
                        {
                            charsprite.enabled = false;
                            charspriteself.enabled = true;
                            charspriteself.sprite = spr;
                        }
                        else
                        {
                            charsprite.enabled = true;
                            charspriteself.enabled = false;
                            charsprite.sprite = spr;
                        }
                        tc.display(_s.str);
                    }
                    else
                    {
                        charsprite.enabled = false;
                        charspriteself.enabled = false;
                        bgsprite.enabled = false;
                        tc.disable();
                        // The callback runs once, on the pass that hands this sentence out.
                        if (s.Call != null)
                            s.Call();
                        who = null;
                    }
                }
                else if (tc.isDisplayed())
                    who = null;
            }
        }
    }
    static void releaseDialog()
    {
        InteractiveObject.releaseControl(_this);
        tc.display(" ");
        dialog = null;
    }
    public static CHAR getWho()
    {
        return who;
    }
    public static bool sendDialog(Dialog d)
    {
        // On success the avatar stays locked until Update ends the dialog.
        if (dialog == null && InteractiveObject.requestControl(_this))
        {
            Controller.lockAvatar(true);
            dialog = d;
            return true;
        }
        Debug.Log("Dialog concurrency");
        return false;
    }

    public override void onLook(long ms)
    {
    }

    public override string getIOId()
    {
        return "_DIALOGCONTROL";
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
        return string.Empty;
    }

    public override string getBottomHint()
    {
        return string.Empty;
    }

    public override string getSightHint()
    {
        return string.Empty;
    }

    public override void onControl()
    {
    }

    public override void onRelease()
    {
    }

    public override void ioStart()
    {
        // Kept not ready; the instance is only used as the owner passed to requestControl and
        // releaseControl.
        ready = false;
    }

    public override void ioUpdate()
    {
    }

    public override void onRightTilt()
    {
    }

    public override void onLeftTilt()
    {
    }

}
