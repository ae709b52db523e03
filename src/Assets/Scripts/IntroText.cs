/*
 * Shows intro text through the scene's TextControlTimed, replacing "::1" with a time-of-day word
 * from the local clock. Each LateUpdate keeps the object at its starting offset from
 * PositionControl's shared position.
 */
using UnityEngine; 

public class IntroText : MonoBehaviour {

	private Vector3 initpos;
	private TextControlTimed t;

	void Awake() {
		t = FindObjectOfType<TextControlTimed>();
		initpos = transform.position;
	}

	/// <summary>
	/// Hours 0–4 and 20–23 give Night, 5–11 Morning, 12–15 Afternoon and 16–19 Evening.
	/// </summary>
	private string timeOfDay() {

		if (System.DateTime.Now.Hour <= 4 ) {
			return "Night";
		}

		if (System.DateTime.Now.Hour > 4 && System.DateTime.Now.Hour < 12 ) {
			return "Morning";
		}

		if (System.DateTime.Now.Hour < 16 ) {
			return "Afternoon";
		}

		if (System.DateTime.Now.Hour < 20 ) {
			return "Evening";
		}

		return "Night";
	}

	public void d(string text) {

		if (text.Contains ("::1")) {
			text = text.Replace ("::1", timeOfDay ());
		}
	
		t.display (text);
		t.setAlpha (1.0f);
	}

	void LateUpdate() {

		Vector3 p = PositionControl.getPosition ();

		transform.position = new Vector3 (p.x + initpos.x, p.y + initpos.y, p.z + initpos.z);

	}

	public void fade() {
		t.fade (0.0f);
	}

}
