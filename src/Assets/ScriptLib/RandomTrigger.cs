/*
 * At most once per second, fires the named Animator trigger with probability chance, e.g. 0.5
 * fires on about half the checks.
 */
using UnityEngine;


[RequireComponent(typeof(Animator))]
public class RandomTrigger : MonoBehaviour
{
	public string triggername;
	private Animator _a;
	[Range(0,1)]
	public float chance=0.5f;
	private long ms;

	public RandomTrigger () : base(){}

	void Awake ()
	{
		_a= GetComponent<Animator>();
	}

	void FixedUpdate (){
		if (UTILS.getMS()-ms<1000) {return;}
		ms=UTILS.getMS();
		if (Random.Range(0,1.0f)<chance) {
			_a.SetTrigger(triggername);
		}
	}

}
