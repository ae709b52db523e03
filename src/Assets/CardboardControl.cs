/*
 * Copies the head pose from APIGateway onto this object's local rotation, and its local position
 * when trackHeadPosition is set, then calls Controller.triggerUpdate to move the player camera.
 * The updated flag is cleared in Update, so only the first UpdateHead call after that applies the
 * pose.
 */
using UnityEngine;

public class CardboardControl : MonoBehaviour
{
	public bool updateEarly;
	public bool trackHeadPosition = true;
	private bool updated;
	
	public CardboardControl() : base() { }
	
	// Singleton
	static CardboardControl _this=null;
	
	void Awake() {
		if (_this==null){
			_this=this;
		}
		if (_this!=this) {
			Debug.LogWarning("this should be a singleton.");
			return;
		}
	}
	
	/// <summary>
	/// Needs an instance to have run Awake first, since _this is otherwise null.
	/// </summary>
	public static void RequestHeadUpdate(){
		_this.UpdateHead ();
	}
	
	void Update()
	{
		updated = false;
		if (updateEarly) {
			UpdateHead ();
		}
	}
	
	/* defaults to LateUpdate */
	void LateUpdate() {
		UpdateHead ();
	}
	
	void UpdateHead() { // Make this potentially run in `LateUpdate` to address 1-frame-lag issues.
		if (updated) {
			return;
		}
		updated = true;
		
		APIGateway.CardboardUpdateState();
		transform.localRotation = APIGateway.CardboardRotation();
		if(trackHeadPosition)
		{								
			transform.localPosition = APIGateway.CardboardPosition();
		}
		Controller.triggerUpdate();
	}
}
