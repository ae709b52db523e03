using UnityEngine;

/* on the Controller's UnityAxis: turns the view on top of the head tracking */
public class UnityControl : MonoBehaviour {

	private static Transform axis;

	void Awake () {
		axis = transform;
	}

	/* pitch the view by degrees */
	public static void dx (float degrees) {
		axis.localEulerAngles += new Vector3 (degrees, 0f, 0f);
	}

	/* yaw the view by degrees */
	public static void dy (float degrees) {
		axis.localEulerAngles += new Vector3 (0f, degrees, 0f);
	}
}
