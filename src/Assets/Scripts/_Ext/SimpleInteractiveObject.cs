/*
 * Base for interactive objects that need little more than an id. Hints and callbacks get empty or
 * fixed defaults, so a subclass must still supply getIOId and onRightTilt.
 */
using UnityEngine;

abstract public class SimpleInteractiveObject : InteractiveObject {
	public override string getLeftHint() { return string.Empty; }
	public override string getRightHint() { return "Look"; }
	public override string getTopHint() { return string.Empty; }
	/// <summary>
	/// The bottom and sight hints both show the object's id.
	/// </summary>
	public override string getBottomHint() { return getIOId(); }
	public override string getSightHint() { return getIOId(); }
	public override void onControl() { }
	public override void onLook( long ms ) { }
	public override void onRelease() { }
	public override void ioStart() { }
	public override void ioUpdate() { }
	
	public override void onLeftTilt() { }
}
