/*
 * Menu entry that is built when drawn. It instantiates a prefab under its screen's root at the
 * given offset, fills the title and description text, and hands its action to the WEMenuTrigger
 * inside, so gazing at it runs the action. remove destroys the instance.
 */
using UnityEngine;

public class WEMenuItem : WEMenuElement {
	protected GameObject go;
	protected Callable a;
	protected string t;
	protected string d;

	private TextMesh tm;
	private WEMenuScreen _s;
	
	public WEMenuItem( string title, string description, Callable action ) {
	  t = title;
	  a = action;
	  d = description;
	}
	
	/// <summary>
	/// The prefab needs children named "Text-title" and "Text-description" and a WEMenuTrigger
	/// below it, or these lookups throw.
	/// </summary>
	protected virtual void draw( string prefab, WEMenuScreen screen, Vector3 offset ) {
	  _s = screen;
	  go = APIGateway.UnityGetInstance( prefab );
	  go.transform.SetParent( _s.getScreenRoot() );
	  go.transform.localPosition = offset;
	  go.transform.localRotation = Quaternion.identity;
	  go.transform.FindChild( "Text-title" ).GetComponent<TextMesh>().text = t;
	  go.transform.FindChild( "Text-description" ).GetComponent<TextMesh>().text = d;
	  go.GetComponentInChildren<WEMenuTrigger>().setAction( a );
	}

        
	public virtual void draw( WEMenuScreen screen, Vector3 offset ) { draw( "MenuPanel", screen, offset ); }
        
        
	/// <summary>
	/// DestroyImmediate removes the object at once, before the next screen is drawn under the same
	/// root.
	/// </summary>
	public void remove() { Object.DestroyImmediate( go ); _s = null; go = null; }
}
