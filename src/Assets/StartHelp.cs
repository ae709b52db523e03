/*
 * On Start, attaches this object 0.2 units above the camera and records it statically so enable
 * and disable can toggle it; it hides itself while the menu is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartHelp : MonoBehaviour {
	private static GameObject go;

	public StartHelp() :base() {}


	// Use this for initialization
	void Start () {
		/* get a reference to this */
		StartHelp.go = this.gameObject;

		transform.gameObject.transform.SetParent(Controller.getCameraTransform());
		transform.gameObject.transform.localPosition=Vector3.up*0.2f;
	}
	void Update (){
		if (WEMenuControl.isActive()){
			gameObject.SetActive(false);
		}
	}

	public static void enable ()
	{
		go.SetActive(true);
	}
	public static void disable ()
	{
		go.SetActive(false);
	}
}
