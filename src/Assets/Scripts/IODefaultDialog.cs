/*
 * Sets up the fader and locks the avatar at start; left tilt does nothing, and right tilt runs
 * IODefault's handler.
 */
using UnityEngine; 

public class IODefaultDialog : IODefault {

	public override void ioStart() {
		
		FaderControl.setSpeed (0.2f);
		FaderControl.black ();
		FaderControl.fadeOut ();
		Controller.lockAvatar (true);

	}


	public override void onLeftTilt() {}

	public override void onRightTilt() {
		base.onRightTilt ();
	}

}
