/*
 * Holds static helpers for clocks, a standard deviation, colors, sprite loading and heading
 * arithmetic, plus SceneUtils, which lets code without a script of its own run an action after a
 * delay. PROXY creates a GameObject carrying SceneUtils the first time it is read, or again after
 * that one has been destroyed, and runIn starts a coroutine on it that waits and then calls the
 * action.
 */
using System;
using System.Collections;
using UnityEngine;

public class UTILS
{
    public static void nothing()
    {
    }

    /* engine clock */
    public static long getMS()
    {
        // realtimeSinceStartup keeps counting while Time.timeScale is 0, unlike Time.time.
        return (long)(Time.realtimeSinceStartup * 1000);
    }

    public static long getRealWorldTimeMS()
    {
        return DateTimeOffset.Now.ToUnixTimeMilliseconds();
    }

    public static float StdDev(float[] values)
    {
        float mean = 0, sum = 0;
        foreach (float v in values)
        {
            // The mean is built from each value divided by the count, and the result is the
            // population deviation: {1, 3} gives mean 2, squares 1 + 1, sqrt(2 / 2) = 1. An empty
            // array gives NaN from 0 / 0.
            mean += v / values.Length;
        }
        foreach (float v in values)
        {
            sum += (v - mean) * (v - mean);
        }
        return (float)Math.Sqrt(sum / values.Length);
    }

    public static Color cloneWithAlpha(Color c, float a)
    {
        return new Color(c.r, c.g, c.b, a);
    }

    public static Sprite getSprite(string name, int i)
    {
        return Resources.LoadAll<Sprite>(name)[i];
    }

    /* signed smallest difference between two headings, in -180..180 */
    public static float eulerDeltaFixed(float a, float b)
    {
        // % keeps the sign of a - b: a = 350, b = 10 gives 340, then -20; a = 10, b = 350 gives
        // -340, then 20.
        float d = (a - b) % 360;
        if (d > 180)
        {
            d -= 360;
        }
        else if (d < -180)
        {
            d += 360;
        }
        return d;
    }
}

public class SceneUtils : MonoBehaviour
{
    static SceneUtils proxy;

    /* the scene's script that runs delayed actions */
    public static SceneUtils PROXY
    {
        get
        {
            if (proxy == null)
            {
                proxy = new GameObject("SceneUtils").AddComponent<SceneUtils>();
            }
            return proxy;
        }
    }

    public void runIn(float seconds, Action action)
    {
        StartCoroutine(run(seconds, action));
    }

    IEnumerator run(float seconds, Action action)
    {
        yield return new WaitForSeconds(seconds);
        action();
    }
}
