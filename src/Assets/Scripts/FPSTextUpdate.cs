using UnityEngine; 
using System.Collections; 

public class FPSTextUpdate : MonoBehaviour {

	TextMesh tm;

	void Start () {
		tm = GetComponent<TextMesh> ();
		StartCoroutine (u ());
	}

	IEnumerator u() {
		yield return new WaitForSeconds (0.6f);
		tm.text = FPSCalc.fps;
		StartCoroutine (u ());
	}
}
