/*
 * Starts like the dialog defaults and also marks the fast-access bar ready; left tilt calls
 * Controller.halt.
 */
using UnityEngine; 

public class IODefaultScene0 : IODefault {

	public override void ioStart() {
		
		FaderControl.setSpeed (0.2f);
		FaderControl.black ();
		FaderControl.fadeOut ();
		Controller.lockAvatar (true);

		FastAccessBarControl.setReady (true);

	}


	public override void onLeftTilt() {
		Controller.halt ();
	}

	public override void onRightTilt() {
		// While the menu is open, right tilt returns early and the base handler never runs.
		if (WEMenuControl.isActive ()) {
			return;
		}

		base.onRightTilt ();

	}

}
