/*
 * Every 0.6 seconds copies the string FPSCalc.fps into this object's TextMesh, using a coroutine
 * that restarts itself.
 */
using UnityEngine; 
using System.Collections; 

public class FPSTextUpdate : MonoBehaviour {

	TextMesh tm;

	void Start () {
		tm = GetComponent<TextMesh> ();
		StartCoroutine (updateText ());
	}

	IEnumerator updateText() {
		yield return new WaitForSeconds (0.6f);
		tm.text = FPSCalc.fps;
		StartCoroutine (updateText ());
	}
}
