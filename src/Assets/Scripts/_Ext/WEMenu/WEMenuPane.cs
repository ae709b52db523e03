/*
 * Menu entry drawn with the "MenuPane" prefab, 0.1 units higher, whose action goes back one
 * screen.
 */
using UnityEngine;

public class WEMenuPane : WEMenuItem {
	public WEMenuPane ( string title, string description ) : base( title, description, new Callable( () => { WEMenuControl.unstack(); } ) ) {
	}
	
	public override void draw( WEMenuScreen screen, Vector3 offset ) { base.draw( "MenuPane", screen, offset + Vector3.up*0.1f ); }
}
