/*
 * Averages per-frame rates over each one-second interval and publishes them, rounded, in the
 * static fps string.
 */
using UnityEngine;

public class FPSCalc : MonoBehaviour
{
	private float updateInterval = 1f;
	private float accum = 0f;
	private int frames = 0;
	private float timeleft;

	public static string fps=string.Empty;

	public FPSCalc ()
	{
	}

	void Awake ()
	{
		timeleft = updateInterval;  
	}
	
	void Start ()
	{}
	
	void Update ()
	{
		timeleft -= Time.deltaTime;
		// Each frame adds timeScale divided by frame time; a 50 ms frame adds 20.
		accum+=Time.timeScale/Time.deltaTime;
		frames++;
		/* Interval ended - update fps string and start new interval */
		if (timeleft <= 0.0)
		{
			fps= string.Format("{0:F0} FPS ",(accum/frames));
			timeleft = updateInterval;
			accum=0;
			frames=0;
		}
	}

	
}
