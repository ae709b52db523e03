/*
 * Menu entry whose "Cube-active" child is shown only while the given test returns true, checked on
 * draw and again on each refresh.
 */
using System;
using UnityEngine;

public class WEMenuSelectableItem : WEMenuItem {
	Func<bool> _test;
	GameObject litcube;
	public WEMenuSelectableItem ( string title, string description, Callable action, Func<bool> isactive ) : base( title, description, action ) {
		_test = isactive;
	}
	
	public override void draw( WEMenuScreen screen, Vector3 offset ) {
		base.draw( screen, offset );
		(go.transform.FindChild( "Cube-active" ).GetComponent<MeshRenderer>()).enabled = _test();
	}
	
	/// <summary>
	/// Re-running the test lets the marker follow state that changed after drawing.
	/// </summary>
	public override void refresh() {
	  (go.transform.FindChild( "Cube-active" ).GetComponent<MeshRenderer>()).enabled = _test();
	}
}
