/*
 * Gaze target inside a menu panel. It reaches 1.5 units, fires after the medium stare time, and
 * shows the two "Cube-stare" cubes while looked at, hiding them on release. Firing logs the panel
 * text, gives up gaze control, spawns the beep audio object and runs the item's action.
 */
using UnityEngine;

public class WEMenuTrigger : SimpleInteractiveObject {
  private Callable c;
  
  public void setAction( Callable action ) { c = action; }
  
  public override string getIOId() { return this.ToString(); }
  
  public override void ioStart() {
    // Only Cube-stare1 is checked, so when it exists Cube-stare2 must exist too, or the next line
    // throws.
    if ( transform.parent.FindChild( "Cube-stare1" ) != null ) {
      c1r = transform.parent.FindChild( "Cube-stare1" ).GetComponent<Renderer>();
      c2r = transform.parent.FindChild( "Cube-stare2" ).GetComponent<Renderer>();
    }
    setDistance( 1.5f );
    setStareTilt( true );
    setStareTime( MED_STARE_TIME );
  }
  
  public override string getSightHint() { return string.Empty; }
  
  Renderer c1r, c2r;
  
  public override void onRelease() {
    if ( c1r != null ) {
      c1r.enabled = false;
    }
    if ( c2r != null ) {
      c2r.enabled = false;
    }
  }
  
  public override void onLeftTilt() { }
  
  public override void onLook( long ms ) {
    if ( c1r != null ) {
      c1r.enabled = true;
    }
    if ( c2r != null ) {
      c2r.enabled = true;
    }
  }
  
  /// <summary>
  /// A stare is routed to onRightTilt, so staring and a right tilt both fire the item while a left
  /// tilt does nothing.
  /// </summary>
  public override void onStared() { onRightTilt(); }
  
  public override void onRightTilt() { trigger(); }
  
  public void trigger() {
    Debug.Log( "menu:" + transform.parent.GetComponentInChildren<TextMesh>().text );
    // Play default action
    InteractiveObject.releaseControl( this );
    bip();
    c.trigger();
  }
  
  public void bip() {
    APIGateway.UnityGetInstance( "MenuBipAudio" );
  }
}
