/*
 * Debug object with distance 5 and a 750 ms stare time; either tilt logs TRIG.
 */
using UnityEngine; 
using System;

public class IOUTest : SimpleInteractiveObject {

	override public String getIOId() {
		return "DEBUG";
	}

	override public void ioStart() {
		setDistance (5.0f);
		setStareTilt (true);
		setStareTime (750);
	}

	override public void onLeftTilt() {
		Debug.Log ("TRIG");
	}

	override public void onRightTilt() {
		onLeftTilt ();
	}

}
