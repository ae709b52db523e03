/*
 * One menu page: a title plus items, drawn under the control's root and linked to the page below
 * it so that unstack can return there.
 */
using UnityEngine;

public class WEMenuScreen {
	private WEMenuScreen _p;
	private WEMenuTitle mt;
	private WEMenuItem[] mi;
	private Transform sc;
	private static Vector3 tt_offset = new Vector3( -0.3f, 0, .8f );
	private static Vector3 offset = new Vector3( 0, 0, .8f );
	private static Vector3 dyn_offset = Vector3.up;
	private static float c_offset = 0.12f;
	public WEMenuScreen( WEMenuTitle menutitle, WEMenuItem[] items ) { mt = menutitle; mi = items; }
	
	/// <summary>
	/// Returns this so the caller keeps it as the new top; passing null makes it the bottom page.
	/// </summary>
	public WEMenuScreen stack( WEMenuScreen ms ) { _p = ms; return this; }
	
	public void draw( WEMenuControl control ) {
	  sc = control.getMenuRoot();
	  mt.draw( this, tt_offset );
	  for ( int k = 0; k < mi.Length; k++ ) {
	    WEMenuItem i = mi[ k ];
	    // Items are centred vertically on offset, c_offset apart: with 3 items, k = 0, 1, 2 give
	    // heights +0.12, 0 and -0.12.
	    i.draw( this, offset - dyn_offset*c_offset*( -.5f*( mi.Length-1 )+k ) );
	  }
	}
	
	public WEMenuScreen previous() { return _p; }
	
	public void clear() {
	  mt.remove();
	  for ( int k = 0; k < mi.Length; k++ ) {
	    WEMenuItem i = mi[ k ];
	    i.remove();
	  }
	  sc = null;
	}
	
	public Transform getScreenRoot() { return sc; }
	
	public void refresh() { for ( int k = 0; k < mi.Length; k++ ) mi[ k ].refresh(); }
}
