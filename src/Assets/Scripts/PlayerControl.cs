using UnityEngine;

/* receives the walk of FPSInputControllerGW: moves the player along its heading */
public class PlayerControl : MonoBehaviour {
	
	public float walkspeed = 1.5f;
	private float factor;
	private bool canwalk;

	void jswalk (float f) {
		factor = f;
	}

	void jscanwalk (bool b) {
		canwalk = b;
	}

	void Update () {
		if (!canwalk || factor == 0) {
			return;
		}
		transform.position += Quaternion.Euler (0f, Controller.getAzimuth (), 0f) * Vector3.forward * (factor * walkspeed * Time.deltaTime);
	}
}
