/*
 * A door object, ready from start with distance 5 and a medium stare time; either tilt fades in
 * and then starts scene 1.
 */
using UnityEngine; 
using System;

public class IODoor : SimpleInteractiveObject {

	override public String getIOId() {
		return "Return to menu?";
	}

	override public void ioStart() {
		ready = true;
		setDistance (5.0f);
		setStareTilt (true);
		setStareTime (InteractiveObject.MED_STARE_TIME);
	}

	override public void ioUpdate() {
	}


	override public void onLeftTilt() {
		onRightTilt ();
	}

	override public void onRightTilt() {

		FaderControl.setSpeed (0.2f);
		// The scene load sits in the callback passed to fadeIn, so it is not called directly here.
		FaderControl.fadeIn(new Callable(() => {
			APIGateway.UnityStartScene(1);
		}));
	}

}
