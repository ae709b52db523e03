/*
 * Blends in the edentalk animation whenever the dialog speaker is EDEN and it is not already
 * playing.
 */
using UnityEngine;

public class Eden : MonoBehaviour {

	private Animation anim;

	public Eden () : base () {}

	void Awake ()
	{
		anim= GetComponent<Animation>();
	}

	void Update ()
	{
		if (CHAR.EDEN.Equals(DialogControl.getWho())
			&& !anim.IsPlaying("edentalk")) {
			anim.Blend("edentalk");
		}
	}
}
