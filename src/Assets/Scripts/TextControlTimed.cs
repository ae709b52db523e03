/*
 * Typewriter variant of TextControl. After display, each frame reveals one character per speed
 * milliseconds elapsed. fade blends the colour from the base colour to a new alpha over fadetime
 * milliseconds, then blanks the text.
 */
using System;
using UnityEngine;
public class TextControlTimed : TextControl {
  public int speed = 30;
  public int fadetime = 600;
  private int textpos;
  private Color from = Color.clear;
  private Color to;
  private long fadestartms;
  
  public TextControlTimed() { }
  
  /// <summary>
  /// Resetting textpos and lastupdate starts the reveal from the first character at the moment of
  /// the call.
  /// </summary>
  public void display( string text ) {
    base.display( text );
    textpos = 0;
    lastupdate = UTILS.getMS();
  }
  public void fade( float alphato ) {
    // Color.clear doubles as the no-fade-running marker, so a second fade while one is running is
    // refused.
    if ( from != Color.clear ) {
      Debug.LogWarning( "TextFade already in progress" );
      return;
    }
    from = getColor();
    to = UTILS.cloneWithAlpha( from, alphato );
    fadestartms = UTILS.getMS();
  }
  
  public bool isDisplayed() { return uitext != null && uitext.Equals( tm.text ); }
  private void Update() {
    long ms = UTILS.getMS();
    if ( from != Color.clear ) {
      if ( ms - fadestartms <= fadetime ) {
        setColor( Color.Lerp( from, to, ( ms - fadestartms )/( float )fadetime ) );
      } else {
        from = Color.clear;
        fadestartms = 0;
        // Clean up text
        display( " " );
      }
    }
    long dxms = ms - lastupdate;
    if ( textpos > uitext.Length ) return;
    if ( tm == null ) return;
    if ( dxms < speed ) return;
    if ( _lock ) { return; }
    if ( uitext.Equals( tm.text ) ) { return; }
    try { 
      // With speed 30 and 95 ms elapsed, 3 characters are added and lastupdate advances by the
      // whole 95 ms; the count is clamped to the text length.
      textpos += ( int )dxms / speed;
      if ( textpos > uitext.Length ) textpos = uitext.Length;
      tm.text = uitext.Substring( 0, textpos );
      state( true );
      _dirty = false;
      lastupdate += dxms;
    } catch ( SystemException e ) {
      Debug.LogWarning( "Cannot update dialog box:" + e );
    }
  }
}
