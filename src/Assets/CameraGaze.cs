/*
 * Returns a forward ray from this transform, requesting a head update first.
 */
using UnityEngine;

public class CameraGaze : MonoBehaviour {
	public CameraGaze() : base() { }
	public Ray Gaze
	{
		get {
			CardboardControl.RequestHeadUpdate ();
			return new Ray(transform.position, transform.forward);
		}
	}
}
