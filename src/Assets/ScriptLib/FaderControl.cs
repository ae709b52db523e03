/*
 * Runs screen fades through an Animator and calls a Callable when a fade reaches its end or
 * midpoint. fadeIn, fadeOut and crossFade refuse to start while a fade runs or a callable is
 * pending. Otherwise they store the callable, set Animator triggers and start a coroutine that
 * waits _l/_s seconds (0.3 s at speed 1). A cross fade calls the callable after its fade-in wait,
 * then runs the fade-out wait before clearing fading.
 */
using UnityEngine;
using System.Collections;

public class FaderControl : MonoBehaviour
{
	public FaderControl() : base() {}

	private static float _s=1.0f;
	private static float _l=0.3f;
	private static bool crossfading;

	private static FaderControl _this;

	private bool fading;
	
	
	private static Animator _anim;

	private static Callable _c ;

	void Awake ()
	{
		if(_this!=null) {
			Debug.LogError(this+" should be a singleton!");
		}
		_this=this;
		_anim = GetComponent<Animator>();
		_anim.speed=1.0f;
	}



	/* set the speed of fades (1 is default,2 double) */
	public static void setSpeed (float f)
	{
		// _s divides the waits, so speed 2 makes each wait 0.15 s; the speed cannot change
		// mid-fade.
		if (_this.fading) {
			Debug.Log ("SPEED: Fade already in progress");
			return;
		}
		_s=f;
		_anim.speed=_s;
	}

	private IEnumerator cross ()
	{
		yield return new WaitForSeconds(_l/_s);
		Debug.Log("onFadeInOver");
		// Clearing crossfading here lets the chained fout end the fade; fading stays true until
		// then.
		if (!crossfading) {
			this.fading=false;
		} else {
			crossfading=false;
			StartCoroutine(fout());
		}
		trigger();
	}

	private IEnumerator fout ()
	{
		yield return new WaitForSeconds (_l/_s);
		Debug.Log ("onFadeOutOver");			
		this.fading=false;
		trigger ();
	}


	public static bool fadeIn ()
	{
		return fadeIn(null);
	}


	public static bool fadeIn (Callable c)
	{
		if (_this.fading){
			Debug.LogWarning("IN: Fade already in progress");
			return false;
		}
		// Only one callable may be pending, and a second request fails rather than replace it.
		if (_c!=null) {
			Debug.LogWarning ("Callable pending. Aborting.");
			return false;
		}
		_c=c;
		_this._fadeIn();
		return true;
	}

	private void _fadeIn ()
	{
		this.fading=true;
		_anim.SetTrigger("FADEIN");
		StartCoroutine(cross());
	}

	public static bool crossFade (Callable c)
	{
		if (_this.fading){
			Debug.LogWarning("CROSS: Fade already in progress");
			return false;
		}
		if (_c!=null) {
			Debug.LogWarning("Callable pending. Aborting.");
			return false;
		}
		_c=c;
		_this._crossfade();
		return true;
	}


	private void _crossfade ()
	{
		this.fading=true;
		crossfading=true;
		_anim.SetTrigger("FADEIN");
		_anim.SetTrigger("CROSSFADE");
		StartCoroutine(cross());
	}


	public static bool fadeOut ()
	{
		return fadeOut(null);
	}


	public static bool fadeOut (Callable c)
	{
		if (_this.fading) {
			Debug.LogWarning("OUT: Fade already in progress");
			return false;
		}
		if (_c!=null) {
			Debug.LogWarning ("Callable pending. Aborting.");
			return false;
		}
		_c=c;
		_this._fadeOut();
		return true;
	}

	private void _fadeOut ()
	{
		this.fading=true;
		_anim.SetTrigger("FADEOUT");
		StartCoroutine(fout());		
	}


	public static bool black ()
	{
		// Sets no fading flag and takes no callable, so it never blocks later fades.
		if (_this.fading) {
			Debug.LogWarning("BLACK: Fade already in progress");
			return false;
		}		
		_this._black();
		return true;
	}

	private void _black ()
	{
		_anim.SetTrigger("BYPASS");
	}


	private void trigger ()
	{
		if (_c!=null) {
			// Clearing _c before the call lets a callable run at a fade's end start the next fade.
			Callable c=_c;
			_c=null;
			c.trigger();
		}
	}

}
