/*
 * Turns head orientation and input into interaction triggers and a walking state, and places the
 * player camera from two axis transforms. Awake finds the player, its FPSInputControllerGW and its
 * camera, hangs any augmented player under the camera and locates the UnityAxis and CardboardAxis
 * children; the static methods depend on these references. Update converts the camera's Euler
 * angles into signed pitch and roll. It fires InteractiveObject left or right triggers from the
 * Tilting axis, a magnet pull, on-screen buttons or a quick head roll and return. Every sampdelay
 * milliseconds it also updates staring and pushes the walk speed. LateUpdate releases the trigger
 * latch.
 */
using UnityEngine;
using System;

public class Controller : MonoBehaviour
{
	public string playerRoot = "Player";
	public string augmentedPlayerRoot = "AugmentedPlayer";
	public Vector3 cameraOffset = new Vector3(0, 1.8f, 0);
	
	private static Vector3 camera_offset;

	/* Flick Sensitivity Control */
	private static int sampdelay=60;
	/// <summary>
	/// Pitch window in degrees of xcamrot, positive looking up. Inside it the head counts as gazing
	/// horizontally; outside it tilts are ignored and walking halts.
	/// </summary>
	private static float xsensitivityUp=25;
	private static float xsensitivityDown=-40;
	/// <summary>
	/// Roll thresholds in degrees: past zsensitivity a tilt starts, and below zback on both sides
	/// the head is level again. tiltlatency and tiltlatencymin bound, in ms, how long a roll and
	/// return may take to fire. setFlickSensitivity rewrites all four.
	/// </summary>
	public static float zsensitivity = 10;
	public static float zback = 9.9f;
	public static int tiltlatency=600;
	public static int tiltlatencymin=200;

	private static GameObject player;
	private static Camera playercamera;


	private static Transform unityaxis;
	private static Transform cardboardaxis;
	
	private static Transform head;

	private static FPSInputControllerGW playerInput;

	private static Controller _this;

	private static Controller.Status status;
	private static bool staring;
	private static bool hgazing;
	private static bool trace;
	/// <summary>
	/// Time in ms when the head was last level with no roll pending; the age of a flick is measured
	/// from here.
	/// </summary>
	private static long lastnottilt;
	/// <summary>
	/// Direction of a roll seen since the last level pose, waiting for the return to level to fire
	/// it.
	/// </summary>
	private static bool preltilt;
	private static bool prertilt;
	/// <summary>
	/// Holds a magnet pull until the trigger chain in Update consumes it.
	/// </summary>
	private static bool magnet;

	/// <summary>
	/// Set by btnL and btnR, and consumed by the next Update in which the latch is free.
	/// </summary>
	private bool onsbtn_r, onsbtn_l;
	/// <summary>
	/// Latch that lets one trigger fire at a time; LateUpdate clears it 400 ms after lasttilt.
	/// </summary>
	private bool trig;
	private long lasttilt;
		
	/// <summary>
	/// Time of the last sample step, for the sampdelay throttle.
	/// </summary>
	private long ms;
	private static float xcamrot;
	private static float zcamrot;
	private static float ycamrot;
	private static bool rtilt;
	private static bool ltilt;
	private static bool untilt;

	/* to track the state of head position */
	private float[] xbuffer = new float[4];
	private float[] ybuffer = new float[4];
	private float[] zbuffer = new float[4];
	private int ibuffer;
	
	void Update ()
	{

		/* TILT CONTROL */
		Camera c = playercamera;
		// Maps Unity's 0–360 pitch to a signed angle that is positive looking up: x=10 (looking
		// down) gives -10, and x=350 gives 10. Roll gets the same mapping.
		xcamrot = c.transform.eulerAngles.x>180? 360-c.transform.eulerAngles.x : -c.transform.eulerAngles.x;
		zcamrot = c.transform.eulerAngles.z>180? 360-c.transform.eulerAngles.z : -c.transform.eulerAngles.z;
		ycamrot = c.transform.eulerAngles.y;

		hgazing= xcamrot<Controller.xsensitivityUp
			&& xcamrot>Controller.xsensitivityDown;
			

		// With zsensitivity 10 and zback 9.9, a roll of 12 sets rtilt, and a roll under 9.9 either
		// way sets untilt. A zback well below zsensitivity leaves a band that is neither.
		rtilt= hgazing && zcamrot>Controller.zsensitivity;
		ltilt= hgazing && -zcamrot>Controller.zsensitivity;
		untilt= hgazing && zcamrot<Controller.zback && -zcamrot<Controller.zback;


		// While level with nothing pending, lastnottilt keeps being stamped, so a later flick is
		// timed from about when the roll began.
		if (ltilt || rtilt) {
			preltilt=ltilt;
			prertilt=rtilt;
		} else if (untilt && (!preltilt && !prertilt )) {
			lastnottilt=UTILS.getMS();
		} 


		if (APIGateway.CardboardMagnetPulled()){
			magnet=true;
		}

		// Only one source fires per latch, in this order: Tilting axis, magnet, left button, right
		// button. The magnet and the buttons stay pending when a higher source wins.
		if (!trig) {
			if (Input.GetAxis("Tilting")<0) {
				trig=true;
				lasttilt=UTILS.getMS();
				InteractiveObject.leftTrig();
			}else
			if (Input.GetAxis("Tilting")>0) {
					trig=true;
					lasttilt=UTILS.getMS();
					InteractiveObject.rightTrig();
			}else
			if (magnet){
				trig=true;
				lasttilt=UTILS.getMS();

				magnet=false;
				InteractiveObject.rightTrig();
			}else
			if (onsbtn_l){
				trig=true;
				onsbtn_l=false;
				lasttilt=UTILS.getMS();
				InteractiveObject.leftTrig();
			}else
			if (onsbtn_r){
				trig=true;
				onsbtn_r=false;
				lasttilt=UTILS.getMS();
				InteractiveObject.rightTrig();
			}						
		}
		


		// Everything below runs at most once per sampdelay (60) ms.
		if (UTILS.getMS()-this.ms>sampdelay) {			
			this.ms=UTILS.getMS();
		
			// With tiltlatency 600 and tiltlatencymin 200, a return to level 350 ms after
			// lastnottilt is okenough and fires the pending side. At 150 ms it waits for a later
			// sample. Past 600 ms the pending roll is dropped below.
			long ttilt=UTILS.getMS()-lastnottilt;
			bool longenough = ttilt>tiltlatency;
			bool okenough = !longenough && ttilt>tiltlatencymin;

			if (untilt) {
				if (preltilt || prertilt){
					if (hgazing && okenough) {
						if (preltilt) { InteractiveObject.leftTrig();}
						if (prertilt) { InteractiveObject.rightTrig();}
						preltilt=false;prertilt=false;
					}
				}
			}
			
			if (preltilt || prertilt){
				if (longenough) { preltilt=false;prertilt=false;}
			}
			
			/* head position */
			if (++ibuffer>=xbuffer.Length) {ibuffer=0;}
			
			// ibuffer has just been advanced and wrapped at 4, so each ring holds the last four
			// sampled angles.
			xbuffer[ibuffer]=xcamrot;
			ybuffer[ibuffer]=ycamrot;
			zbuffer[ibuffer]=zcamrot;
			
			// staring holds when all three angle histories vary by under 1 degree over those four
			// samples.
			staring= (UTILS.StdDev(xbuffer)<1 && UTILS.StdDev(ybuffer)<1  && UTILS.StdDev(zbuffer)<1);
			/* end head position */
			
			if (!hgazing) { halt();}
			
			// Looking too far up or down has just halted walking; the status then maps to a speed
			// of 0.5 for WALKING, 1 for WALKING_FAST and 0 for STILL.
			if (playerInput) {
				playerInput.walk(status == Controller.Status.WALKING? 0.5f:
				                 status == Controller.Status.WALKING_FAST? 1.0f:0f);
			}
			
		}
	}


	/* Awake before everything */
	void Awake ()
	{
		//Singleton
		if (_this != null) {
			// A second instance only logs and then replaces _this, so the static methods act on
			// the last one to wake.
			Debug.LogError (this + " should be a singleton!");
		}
		
		_this = this;

		/* get references */
		player = GameObject.Find (this.playerRoot);
		// Needs an active object named playerRoot that has a Camera among its children.
		playerInput = player.GetComponent<FPSInputControllerGW>();

		playercamera = player.GetComponentInChildren<Camera>();

		if (Controller.trace){
			Debug.Log("Connected controller to "+player+"."+playercamera);
		}
		
		/* Augmented Player may move with the camera ... */
		if (this.augmentedPlayerRoot != null && !string.Empty.Equals (this.augmentedPlayerRoot)) {
			// Parents the augmented player to the camera at zero offset, so it follows every head
			// movement.
			GameObject augp = GameObject.Find (this.augmentedPlayerRoot);
			if (augp != null) {
				augp.transform.parent = playercamera.transform;
				augp.transform.localPosition = Vector3.zero;
				augp.transform.localRotation = Quaternion.identity;
				if (trace){
					Debug.Log ("Augmented Player:" + augp);
				}
			}
		}

		/* axis */
		unityaxis = this.transform.FindChild ("UnityAxis");
		// These two children feed getAzimuth, getElevation, getTilt and getHeadPosition.
		// camera_offset copies the inspector value into the static used by restoreCamera and
		// getHeadPosition.
		cardboardaxis = this.transform.FindChild ("CardboardAxis");
		camera_offset = this.cameraOffset;

		InteractiveObject.setDefaultIO (this.GetComponent<IODefault> ());
		if (Controller.trace){
			Debug.Log("DefaultIO:"+InteractiveObject.getCio());
		}
	}

	void LateUpdate ()
	{
		/* clear flags set by abandoned IO*/
		if (trig) {
			// A held Tilting axis therefore fires again roughly every 400 ms.
			if (UTILS.getMS()-lasttilt>400) {
				trig=false;
			}
		}
	}

	
	/* ************************
	 * 		Messages
	 * ************************ */
	static void setStatus (Controller.Status s)
	{
		Controller.status = s;
	}

	public static void btnL(){
		// Only flags the press; it fires in a later Update once the latch is free.
		_this.onsbtn_l=true;
	}
	
	public static void btnR(){
		_this.onsbtn_r=true;
	}
	

	/* better call this after a fade because may be a neck pain 
	 * Flick to recenter view.
	 * */
	public static void Recenter ()
	{
		// Resets both parts that are summed into the view angles: the Cardboard side through
		// APIGateway, and the UnityAxis rotation.
		APIGateway.CardboardRecenter ();
		Controller.unityaxis.localRotation = Quaternion.identity;
	}

	public static void teleport (Vector3 t)
	{
		if (trace){
			Debug.Log ("Teleport to:" + t);
		}
		getPlayerTransform ().position = t;
	}
	

	/* move the camera to given gameobject */
	public static bool moveCamera (string name)
	{
		// A missing name becomes a null transform, so the overload below warns and returns false.
		GameObject g = GameObject.Find (name);
		return moveCamera (g == null ? null : g.transform);
	}
	
	public static bool moveCamera (Transform t)
	{
		
		if (t==null){
			Debug.LogWarning("moveCamera:null transform");
			return false;
		}


		
		// Until restoreCamera runs, triggerUpdate writes the azimuth onto t itself, because it
		// rotates the camera's parent. getHeadPosition also stops adding camera_offset.
		Controller.getCameraTransform ().SetParent (t);
		Controller.getCameraTransform ().localPosition = Vector3.zero;
		Controller.getCameraTransform ().localRotation = Quaternion.identity;
		return true;
	}

	public static void restoreCamera ()
	{
		// Back under the player at camera_offset, isCameraOnHead is true again.
		getCameraTransform ().SetParent (getPlayerTransform ());
		getCameraTransform ().localRotation = Quaternion.identity;
		getCameraTransform ().localPosition = camera_offset;
	}
	
	public static void lockAvatar (bool b)
	{
		if (Controller.trace){
			Debug.Log ("lockAvatar:" + b);
		}
		// Both locking and unlocking stop any walk first.
		halt ();
		if (playerInput) {
			playerInput.canwalk(!b);
		}else{
			Debug.LogWarning("No FPSInput");
		}
	}
	
	public static void halt ()
	{
		// Leaves any status other than a walking one unchanged.
		if (Controller.status == Controller.Status.WALKING 
		    || Controller.status == Controller.Status.WALKING_FAST) {
			Controller.setStatus (Controller.Status.STILL);
		}
	}
		

	public static void RotateView (float down,float right){
		// Inverts down and scales both by 0.2: for example, down 10 and right 5 become dx -2 and
		// dy 1.
		UnityControl.dx(-down*0.2f);
		UnityControl.dy(right*0.2f);
	}

	public static void StopRush ()
	{
		if (Controller.status == Controller.Status.WALKING_FAST) {
			Controller.setStatus (Controller.Status.STILL);
		}
	}

	public static bool isInstanciated ()
	{
		return _this != null;
	}

	public static bool isStill ()
	{
		return Controller.status == Controller.Status.STILL;
	}

	public static bool isWalking ()
	{
		return Controller.status == Controller.Status.WALKING;
	}

	public static bool isWalkingFast ()
	{
		return Controller.status == Controller.Status.WALKING_FAST;
	}

	/* are we watching from first view? */
	public static bool isCameraOnHead () {
		return (Controller.getCameraParent()==Controller.getPlayerTransform());
	}

	/* Can we use tilts? */
	public static bool isTiltAvailable ()
	{
		return Controller.hgazing;	// only when looking horizontal
	}

	public static bool isStaring ()
	{
		return Controller.staring;
	}

	/**
	 * gaze is aplane parallel to whole world, this is true when looking 
	 * between the sky and the ground.
	 */
	public static bool isLookH ()
	{
		return Controller.hgazing;
	}

	public static void triggerUpdate ()
	{
		// Yaw goes on the camera's parent, while pitch and roll go on the camera. CardboardControl
		// calls this after each head update.
		Controller.playercamera.transform.parent.localEulerAngles = new Vector3 (0f, Controller.getAzimuth (), 0f);
		Controller.playercamera.transform.localEulerAngles = new Vector3 (Controller.getElevation (), 0f, Controller.getTilt ());
		Controller.playercamera.transform.localPosition = Controller.getHeadPosition ();
	}

	public static Vector3 getPosition ()
	{
		return player.transform.position;
	}
	
	public static float getAzimuth ()
	{
		// Each axis adds the UnityAxis and CardboardAxis Euler angles with no wrapping, so 350 +
		// 20 gives 370.
		return Controller.unityaxis.rotation.eulerAngles.y + Controller.cardboardaxis.eulerAngles.y;
	}

	public static float getElevation ()
	{
		return Controller.unityaxis.rotation.eulerAngles.x + Controller.cardboardaxis.eulerAngles.x;
	}

	public static float getTilt ()
	{
		return Controller.unityaxis.rotation.eulerAngles.z + Controller.cardboardaxis.eulerAngles.z;
	}

	public static Vector3 getHeadPosition ()
	{
		if (isCameraOnHead()){
			// The CardboardAxis world position is used as the camera's local position, with the
			// eye-height offset added only while the camera is on the player.
			return Controller.cardboardaxis.transform.position + camera_offset;
		}else{
			return Controller.cardboardaxis.transform.position;
		}
	}

	public static Transform getPlayerTransform ()
	{
		return player.transform;
	}
	
	public static Transform getCameraTransform ()
	{
		return Controller.playercamera.transform;
	}
	
	public static Transform getCameraParent ()
	{
		return getCameraTransform ().parent;
	}
	
	public static void Walk ()
	{
		Controller.setStatus (Controller.Status.WALKING);
	}
	
	public static void WalkFast ()
	{
		Controller.setStatus (Controller.Status.WALKING_FAST);
	}


    public static void setFlickSensitivity (FLICK_SENS sens)
	{
		if (trace){
			Debug.Log("setFlickSensitivity:"+sens );
		}
		
		// Only the roll thresholds and timing change. HIGH drops tiltlatencymin to 0, so any
		// return to level within 1200 ms fires.
		switch (sens) {
		case FLICK_SENS.VLOW :
			Controller.zsensitivity=10f;
			Controller.tiltlatency=600;
			Controller.tiltlatencymin=200;
			Controller.zback=5f;
			break;
		case FLICK_SENS.LOW :
			Controller.zsensitivity=10f;
			Controller.tiltlatency=600;
			Controller.tiltlatencymin=200;
			Controller.zback=8f;
			break;
		case FLICK_SENS.MED:
			Controller.zsensitivity=10f;
			Controller.tiltlatency=850;
			Controller.tiltlatencymin=200;
			Controller.zback=9f;
			break;		
		case FLICK_SENS.HIGH:
			Controller.zsensitivity=8f;
			Controller.tiltlatency=1200;
			Controller.tiltlatencymin=0;
			Controller.zback=8f;
			break;
		}
	}

	public enum FLICK_SENS {
		/// <summary>
		/// Members count up from -2, giving LOW -1, MED 0 and HIGH 1, so default(FLICK_SENS) is
		/// MED.
		/// </summary>
		VLOW=-2,LOW,MED,HIGH
	}

	public enum Status {
		/// <summary>
		/// STILL is 0, so the status starts as STILL before any Walk call.
		/// </summary>
		WALKING = 1,
		STILL = 0,
		WALKING_FAST = 2
	}

}
