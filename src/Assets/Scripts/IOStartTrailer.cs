/*
 * A trigger that is ready only while the menu is closed. Holding control plays the TriggerAnim
 * particles and disables StartHelp, and releasing undoes both. A look lasting at least 4400 ms
 * fades in and starts the next scene.
 */
using UnityEngine; 
using System;

public class IOStartTrailer : SimpleInteractiveObject {

	/// <summary>
	/// Static, so it is shared by every instance; ioStart resets it to false.
	/// </summary>
	static bool launch;

	override public String getIOId() {
		return "Launch trailer";
	}


	override public void onControl() {
		APIGateway.UnityGetInstance("MenuBipAudio");
		GameObject.Find ("TriggerAnim").GetComponent<ParticleSystem> ().Play ();
		StartHelp.disable();
	}

	override public void onRelease() {
		StartHelp.enable();
		APIGateway.UnityGetInstance("MenuBipAudio");
		GameObject.Find ("TriggerAnim").GetComponent<ParticleSystem> ().Clear ();
		GameObject.Find ("TriggerAnim").GetComponent<ParticleSystem> ().Stop ();
	}

	override public void ioUpdate() {
		ready = !WEMenuControl.isActive();
	}

	override public void ioStart() {
		setDistance (250.0f);
		setDisplayCube (false);
		launch = false;
	}

	override public void onLeftTilt() {}
	override public void onRightTilt() {}

	override public void onLook (long ms) {

		// For example, onLook(4400) launches on the first call, and later calls return because
		// launch is now true.
		if (ms < 4400 || launch ) {
			return;
		}

		FaderControl.setSpeed (0.2f);
		FaderControl.fadeIn (new Callable (() => {
			APIGateway.UnityStartNextScene();
		}));

		// Set after scheduling the fade, so repeated looks don't queue another scene start.
		launch = true;

	}

}
