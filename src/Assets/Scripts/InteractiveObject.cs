using System;
using UnityEngine;

/**
 * BaseClass, from which all Interactibles instances must deriv
 * Regular use could be :
 *	UnityEngine.Component | javascript object
 *	[A|M]
 *	| 
 *	Interactible object (ie menu hud etc)
 *	[A|M]
 *	|
 *	User Object (your implem, make use of a specific IO controller to ease user code'ing)
 */
abstract public class InteractiveObject: MonoBehaviour {
	// Full implementation must override following methods
	abstract public void ioStart();
	abstract public void ioUpdate();
	abstract public String getLeftHint();
	abstract public String getRightHint();
	abstract public String getTopHint();
	abstract public String getBottomHint();
	abstract public String getSightHint();
	abstract public void onLeftTilt();
	abstract public void onRightTilt();
	abstract public void onLook( long ms );
	abstract public void onControl();
	abstract public void onRelease();
	abstract public String getIOId();
	
	
	/* CONFIG */
	// General purpose
	protected static long DEFAULT_STARE_TIME = 3000;
	protected static long MED_STARE_TIME = 666;
	protected static long FAST_STARE_TIME = 333;
	protected static long VFAST_STARE_TIME = 120;
	protected static Color BASE_COLOR = new Color( 17f / 255f, 187f / 255f, 177f / 255f, 1 );
	private static bool tracecontrol = false;
	private static long sampdelay = 60;
	private static InteractiveObject _default = null;
	private static InteractiveObject cio = null;
	// Cube action variable
	private float distance = 3;
	private bool displayCube = true;
	private Vector3 icubeadjust = new Vector3( 0, 0, 0 );
	private bool forceHUD = false;
	private bool stareTilt = false;
	private long stareTime = DEFAULT_STARE_TIME;
	
	private CameraGaze head;
	private GameObject icube;
	private GameObject icuberoot;
	private GameObject icubetext;
	private GameObject _gazesrc;
	private long ms;
	private long msstared;
	private long mslook;
	private bool isLookedAt;
	private bool control;
	private Color iCColor;
	private Collider _collider;
	private Renderer _renderer;
	
	public void setDistance( float f ) { distance = f; }
	public void setDisplayCube( bool b ) { displayCube = b; }
	public void setICubePosition( Vector3 v ) { icubeadjust = v; }
	public void setForceHUD( bool f ) { forceHUD = f; }
	public void setStareTilt( bool b ) { stareTilt = b; }
	public void setStareTime( long i ) { stareTime = i; }
	
	public bool hasContent() {
	  if ( getTopHint() == null || getBottomHint() == null || getLeftHint() == null || getRightHint() == null ) return true;
	  if ( string.Empty.Equals( getTopHint() ) && string.Empty.Equals( getBottomHint() ) && string.Empty.Equals  ( getLeftHint() ) && string.Empty.Equals( getRightHint() ) )
	  	return false;
	  return true;
	}
	public bool getForceHud() { return forceHUD; }
	
	
	/* Monobehaviour */
	
	protected bool ready = true;
	
	
	private void Awake() {
		_collider = GetComponent<Collider>();
		_renderer = GetComponent<Renderer>();
		iCColor = BASE_COLOR;
		if ( GameSettings.isAndroid() ) {
			tracecontrol = false;
		}
	}
	
	private void Start() {
		head = Camera.main.GetComponent<CameraGaze>();
		icube = GameObject.Find( "ICube" );
		icuberoot = GameObject.Find( "ICubeRoot" );
		icubetext = GameObject.Find( "ICubeText" );
		_gazesrc = GameObject.Find( "ICubeGazeSrc" );
		if ( icube == null || icuberoot == null || icubetext == null || _gazesrc == null ) {
			Debug.LogWarning( "Cannot init IO functions" );
			return;
		}
		icube.GetComponent<Renderer>().enabled = false;
		icubetext.GetComponent<Renderer>().enabled = false;
		icube.GetComponent<Renderer>().material.SetColor( "_Emission", iCColor );
		ioStart();
	}
	
	protected RaycastHit hit;
	private bool raycast() { return _collider.Raycast( head.Gaze, out hit, distance ); }
	
	// Lock Collider raycast if currently enlighted with another collider
	// CIO is either the default control (never controlled) or another object control
	/*
	// Under heavy queries from different sources
	(OPTIMIZATION)
	Per IO, at times [a ; a + sampdelay[
	We check the IO if it is in sight, and got control if it hasn't any
	while we keep the previously controlled object off control
	As raycast needs intensive calls on the PHYSICS engine, we limit those calls by sampdelay
	*/
	
	private void Update() {
	  if ( _collider == null ) {
	    if ( ready ) {
	      _collider = GetComponent<Collider>();
	      if ( _collider == null ) {
		Debug.LogWarning( this + ": IO without collider." );
		ready = false;
	      }
	    }
	    return;
	  }
	  bool before = ready;
	  ioUpdate();
	  if ( before != ready && tracecontrol ) {
	    Debug.Log( this + " state changed to ready=" + ready );
	  }
	  if ( !ready ) {
	    if ( cio == this ) {
	      releaseControl( this );
	    }
	    return;
	  }
	  if ( control && isLookedAt && displayCube ) {
			icuberoot.transform.position = ( ( ( icuberoot.transform.position * 3 ) + ( ( ( _gazesrc.transform.position * 6 ) + transform.position + icubeadjust ) / 7 ) ) / 4 );
			icuberoot.transform.rotation = head.transform.rotation;
	  }
		if ( control && stareTilt ) {
			if ( Controller.isStaring() && isLookedAt ) {
				float note = ( ( ( float )msstared * 3 ) / stareTime ) % 2;
				if ( note >= 1 ) note = 2 - note;
				icube.GetComponent<Renderer>().material.SetColor( "_Emission", Color.Lerp( iCColor, Color.red, note ) );
			} else {
				icube.GetComponent<Renderer>().material.SetColor( "_Emission", iCColor );
			}
		}
	  if ( UTILS.getMS() - ms <= sampdelay ) {
	    return;
	  }
	  ms = UTILS.getMS();
	  if ( ( _renderer != null ) && _renderer.enabled ) {
		if ( _renderer.isVisible ) {
		  isLookedAt = raycast();
		  onVisible();
		} else {
		  isLookedAt = false;
		}
      } else {
	    isLookedAt = raycast();
	  }
	  if ( isLookedAt ) {
	    if ( !hasControl() && requestControl( this ) ) {
	      if ( tracecontrol ) {
	        Debug.Log( this + " got control" );
	      }
	      onControl();
	      _control();
	    }
	  } else if ( hasControl() ) {
	    releaseControl( this );
	  }
	  if ( hasControl() ) {
	    if ( Controller.isStaring() ) {
	      msstared += sampdelay;
	    } else {
	      msstared = 0;
	    }
	    mslook += sampdelay;
	    onLook( mslook );
	  }
	  if ( hasControl() && displayCube ) {
	    icubetext.GetComponent<TextControl>().display( getSightHint() );
	    icube.GetComponent<Renderer>().enabled = true;
	    icubetext.GetComponent<Renderer>().enabled = true;
	  }
	  if ( stareTilt && msstared >= stareTime ) {
	    msstared = 0;
	    if ( tracecontrol ) {
	      Debug.Log( "STR_ACTION::" + cio );
	    }
	    onStared();
	  }
	}
	
	
	
	public virtual void onStared() { onLeftTilt(); }
	public virtual void onVisible() { }
	
	public void forceRelease() { _release(); }
	public bool hasControl() { return control; }
	
	private void _control() {
	  control = true;
	  mslook = 0;
	  msstared = 0;
	}
	
	private void _release() {
	  if ( tracecontrol ) {
	    Debug.Log( this + " released" );
	  }
	  control = false;
	  if ( displayCube && icube != null ) {
	    icubetext.GetComponent<TextControl>().display( string.Empty );
	    icube.GetComponent<Renderer>().enabled = false;
	    icubetext.GetComponent<Renderer>().enabled = false;
	  }
	  if ( stareTilt ) {
		icube.GetComponent<Renderer>().material.SetColor( "_Emission", iCColor );
	  }
	  mslook = 0;
	  msstared = 0;
	  onRelease();
	}
	
	/*
	   STATIC methods
	   */
	// IF cio is an io then release
	public static bool releaseControl( InteractiveObject io ) {
	  if ( cio == io ) {
	    cio = _default;
	    io.forceRelease();
	    return true;
	  }
	  return false;
	}
	
	public static bool requestControl( DialogControl io ) {
	  cio.forceRelease();
	  cio = io;
	  return true;
	}
	
	// Request control and enlight io if cio is null or farastest
	public static bool requestControl( InteractiveObject io ) {
	  if ( cio == _default || cio == null || !cio.isActiveAndEnabled ) {
	    Controller.StopRush();
	    cio = io;
	    return true;
	  }
	  if ( cio.hit.distance > io.hit.distance && io != _default ) {
	    Controller.StopRush();
	    releaseControl( cio ); 
	    cio = io;
	    return true;
	  } else if ( tracecontrol ) {
	    Debug.Log( "Cannot give control to " + io.getIOId() +  " " + cio.getIOId() + " has control" );
	  }
	  return false;
	}
	
	public static void setDefaultIO( InteractiveObject io ) {
	  _default = io;
	  if ( cio == null ) cio = _default;
	}
	public static bool isDefaultCio() { return cio == _default; }
	
	public static InteractiveObject getCio() { return cio; }
	
	// SCRIPT TILT
	// Called by Controller on Left/Up Tilt action
	public static void leftTrig() {
	  Debug.Log( "PRI_ACTION::" + cio );
	  if ( cio != null ) cio.onLeftTilt();
	}
	// SCRIPT TILT
	// Called by Controller on Right/Down Tilt action
	public static void rightTrig() {
	  Debug.Log( "SEC_ACTION::" + cio );
	  if ( cio != null ) cio.onRightTilt();
	}
}
