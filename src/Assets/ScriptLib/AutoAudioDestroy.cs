/*
 * Destroys its game object through APIGateway once the attached audio clip's length plus a tenth
 * of a second has elapsed.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(AudioSource))]
public class AutoAudioDestroy : MonoBehaviour
{
	public AutoAudioDestroy() : base() { }

	// Use this for initialization
	void Start () {
		AudioSource a=GetComponent<AudioSource>();
		StartCoroutine(WaitAndDestroy(a.clip.length+0.1f));
	}
	
	
	IEnumerator WaitAndDestroy (float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		APIGateway.UnityDestroy(this.gameObject);
	}
}
