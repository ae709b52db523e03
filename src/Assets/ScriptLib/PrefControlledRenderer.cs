/*
 * Shows or hides a renderer from a three-state GameSettings property named
 * PrefControlledBehaviour_ plus key. Start applies the stored value, using enableByDefault for
 * DEFAULT. enable stores YES or NO and applies it at once. Awake falls back to this object's
 * Renderer.
 */
using UnityEngine;

[RequireComponent (typeof(Renderer))]
public class PrefControlledRenderer : MonoBehaviour
{
	public Renderer component;
	public string key;
	public bool enableByDefault=true;

	
	public PrefControlledRenderer() : base() {}
	
	static bool trace=true;


	public void enable(bool b)
	{
		GameSettings.setProperty("PrefControlledBehaviour_"+key,b?BOOL3.YES:BOOL3.NO);
		component.enabled=b;
	}

	public bool isEnabled ()
	{
		return component.enabled;
	}
	
	void Awake()
	{
		if (component==null) {
			this.component = GetComponent<Renderer>();
		}
	}
	

	
	// Use this for initialization
	void Start () {
		string pk="PrefControlledBehaviour_"+key;
		BOOL3 v= GameSettings.getProperty(pk);
		if (trace){
			Debug.Log (pk+"."+v);
		}
		switch(v){
		case BOOL3.NO:
			this.component.enabled=false;
			break;
		case BOOL3.YES:
			this.component.enabled=true;
			break;
		case BOOL3.DEFAULT:
			this.component.enabled=enableByDefault;
			break;
		}
	}
}
