/*
 * Exposes the single PrefControlledRenderer on its object through static calls; a second instance
 * logs an error and replaces the first.
 */
using UnityEngine;

[RequireComponent (typeof(PrefControlledRenderer))]
public class Dimmer : MonoBehaviour
{
	/* raw headlight */
	protected static PrefControlledRenderer pcb;

	
	public Dimmer() : base() {}

	void Awake()
	{
		if (pcb!=null) {
			Debug.LogError(this+" should be a singleton!");
		}
		pcb=this.GetComponent<PrefControlledRenderer>();
	}



	public static void enable (bool b)
	{
		Dimmer.pcb.enable(b);
	}


	public static bool isEnabled ()
	{
		return Dimmer.pcb.isEnabled();
	}


}
