/*
 * Static controller for a stack of gaze-driven menu screens. The first stack call builds a
 * singleton game object with a child root and a "360" animation. When no screen is open, it places
 * the menu at the camera, turned to the avatar heading. Each stack or unstack clears the current
 * screen, plays the spin and draws the new top. The avatar stays locked while a screen is shown,
 * and Update refreshes the top screen every frame.
 */
using UnityEngine;

public class WEMenuControl : MonoBehaviour {
	private static WEMenuControl _this = null;
	private static Animation _anim = null;
	private static WEMenuScreen _c = null;
	private static GameObject go = null;
	private static GameObject menuroot = null;
	/// <summary>
	/// The menu sits 0.08 units below the camera position.
	/// </summary>
	private static Vector3 offset = new Vector3( 0, -0.08f, 0 );
	
	public static void stack( WEMenuScreen ms ) {
	  if ( _this == null ) {
	    Init();
	  }
	  if ( Controller.isInstanciated() && _c == null ) {
	    go.transform.localPosition = Vector3.zero;
	    go.transform.localRotation = Quaternion.identity;
	    // Reset to avatar position
	    go.transform.Rotate( new Vector3( 0, Controller.getAzimuth(), 0 ) );
	    go.transform.localPosition = Controller.getCameraTransform().position + offset;
	    Controller.lockAvatar( true );
	    Debug.Log( "New menu @" + go.transform );
	  }
	  Controller.lockAvatar( true );
	  // The old screen's objects are destroyed before the new one is linked on top, so one screen
	  // is drawn at a time; the spin plays only when a screen is replaced, not for the first.
	  if ( _c != null ) _c.clear();
	  if ( _c != null ) _anim.Play( "360" );
	  _c = ms.stack( _c );
	  _c.draw( _this );
	}
	
	public static bool isActive() { return _c != null; }
	
	public  static void unstack() {
	  if ( _c != null ) {
	    _c.clear();
	    // previous() of the bottom screen is null, which closes the menu and unlocks the avatar.
	    _c = _c.previous();
	    _anim.Play( "360" );
	  }
	  if ( _c != null ) {
	    _c.draw( _this );
	  } else {
            Controller.lockAvatar( false );
	  }
	}
	
	public static void clear() { clearFast(); Controller.lockAvatar( false );
	}
	
	/// <summary>
	/// Drops the whole stack without unlocking the avatar; OnDestroy uses it.
	/// </summary>
	protected static void clearFast() {
	  if ( _c != null ) {
	    _c.clear();
	    _c = null;
	  }
	}
	
	public Transform getMenuRoot() { return menuroot.transform; }
	
	/* Init instanciate this into a script object */
	private static void Init() {
	  // Create unity game object at runtime
	  if ( _this != null ) {
	    Debug.LogError( _this + " must be a singleton!" );
	    return;
	  }
	  go = new GameObject( "_WEMenuControl" );
	  menuroot = new GameObject( "root" );
	  menuroot.transform.SetParent( go.transform );
	  _this = go.AddComponent<WEMenuControl>();
	  _anim = menuroot.AddComponent<Animation>();
	  _anim.AddClip( APIGateway.UnityGetObject( "360" ) as AnimationClip, "360" );
	  _anim.playAutomatically = false;
        }
        
        private void OnDestroy() { clearFast(); }
	
	private void Start() {
	  
	}
        
	private void Update() {
	  if ( _c != null ) {
            _c.refresh();
	  }
	}
}
