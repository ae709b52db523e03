/*
 * Shows a string on a TextMesh with throttled updates. display only records the text and marks it
 * dirty, and the per-frame update copies it into the mesh at most once every sampling
 * milliseconds. Hiding sets the colour to clear rather than removing the text, and state(true)
 * restores the base colour captured in Awake.
 */
using System;
using UnityEngine;

public class TextControl: MonoBehaviour {
	public string sortinglayer = "HUD";
	
	protected String uitext = "XXX";
	protected int sortingorder = 9;
	protected int sampling = 30;
	
	protected bool _lock, _dirty;
	protected TextMesh tm;
	protected Color _c;
	protected long lastupdate;
	
	public TextControl() { }
	
	public void display( string text ) {
	  if ( text == null ) return;
	  // Passing the same text again only makes it visible, so a hidden label reappears without
	  // rewriting the mesh.
	  if ( uitext.Equals( text ) ) { state( true ); return; }
	  _lock = true;
	  uitext = text;
	  _dirty = true;
	  _lock = false;
	}
	
	protected void state( bool b ) {
	  tm.color = b ? _c : Color.clear;
	}
	
	/// <summary>
	/// Setting uitext to the current time makes an ordinary text passed to display next count as
	/// new, not as a repeat.
	/// </summary>
	public void disable() { state( false ); uitext = string.Empty + UTILS.getMS(); tm.text = uitext; }
	public void enable() { state( true ); }
	
	// aplha between [ 0 ; 1 ]
	public void setAlpha( float a ) { setColor( UTILS.cloneWithAlpha( tm.color, a ) ); }
	public Color getColor() { return _c; }
	private void setBaseColor( Color c ) {
	  _c = c;
	  tm.color = c;
	}
	
	protected void setColor( Color c ) { tm.color = c; }

	private void Awake() {
	  tm = GetComponent<TextMesh>();
	  setBaseColor( tm.color );
	  if ( !string.Empty.Equals( sortinglayer ) )
	    GetComponent<Renderer>().sortingLayerName = sortinglayer;
	  GetComponent<Renderer>().sortingOrder = sortingorder;
	  disable();
	}
	
	private void Update() { DoUpdate(); }
	protected void DoUpdate() {
	  // With sampling 30, a copy at 1000 ms blocks further copies until 1030 ms; lastupdate moves
	  // only when a copy happens.
	  if ( UTILS.getMS() - lastupdate < sampling ) return;
	  if ( tm == null || uitext == null ) return;
	  if ( !_lock && _dirty && !uitext.Equals( tm.text ) ) {
	    tm.text = uitext;
	    state( true );
	    _dirty = false;
	    lastupdate = UTILS.getMS();
	  }
	}
}
