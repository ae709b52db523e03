/*
 * Menu heading drawn with the regular panel prefab, turned 90 degrees about Z, with its trigger
 * and "Activator" renderer disabled so it cannot be selected.
 */
using UnityEngine;
public class WEMenuTitle : WEMenuItem {
	public WEMenuTitle ( string title, string description ) : base( title, description, null ) {
	}
	protected static Vector3 rot = new Vector3( 0, 0, 90 );
	public override void draw( WEMenuScreen screen, Vector3 offset ) {
		base.draw( screen, offset );
		go.transform.Rotate( rot );
		go.GetComponentInChildren<WEMenuTrigger>().enabled = false;
		go.transform.FindChild( "Activator" ).GetComponent<Renderer>().enabled = false;
	}
}
