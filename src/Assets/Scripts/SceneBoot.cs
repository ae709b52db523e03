/*
 * Boot screen where the user picks plain 3D or side-by-side stereo rendering. The choice is stored
 * in GameSettings, and the next scene starts. On Android, a choice already saved under MODE_OK
 * skips straight to scene 1.
 */
using UnityEngine;

public class SceneBoot : MonoBehaviour {
	
	UITextControl _text;
	public SceneBoot() { }
	
	/// <summary>
	/// Clearing MODE_OK makes the next Awake stay on this screen instead of leaving it.
	/// </summary>
	public static void requestBootScreen() { GameSettings.removeProperty( "MODE_OK" ); }
	
	private void Awake() {
	  _text = GameObject.Find( "HeaderText2" ).GetComponent<UITextControl>();
	  if ( !GameSettings.getBoolProperty( "MODE_OK" ) ) return;
	  if ( !GameSettings.isAndroid() ) return;
	  APIGateway.UnityStartScene( 1 );
	}
	private void Start() { MusicControl.play(); }
	
	/* Calls */
	public void basic3d() {
	  _text.setText( "Now loading..." );
	  GameSettings.setProperty( "MODE_OK", true );
	  GameSettings.setStereorender( false );
	  // The scene change is deferred 0.1 s through runIn, after the loading text has been set.
	  SceneUtils.PROXY.runIn( 0.1F, () => {
            APIGateway.UnityStartNextScene();
	  } );
	}

	public void sbs() {
	  _text.setText( "Now loading..." );
	  GameSettings.setProperty( "MODE_OK", true );
	  GameSettings.setStereorender( true );
	  SceneUtils.PROXY.runIn( 0.1F, () => {
            APIGateway.UnityStartNextScene();
	  } );
	}
}
