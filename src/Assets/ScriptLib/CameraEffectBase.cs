/*
 * Keeps a camera's image effects in step with GameSettings.mustRenderGfxEffects: each frame it
 * compares the setting with the applied state and, on a change, switches HDR and Cardboard
 * rendering through APIGateway, then onChange calls the subclass's addeffects or removeeffects.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityStandardAssets.ImageEffects;

[RequireComponent (typeof (Camera))]
public abstract class CameraEffectBase : MonoBehaviour
{
	/* true when effects enabled */
	protected bool renderingeffects;
	protected Camera _camera;

	private static bool printdebug=false;

	private static bool mustRender ()
	{
		return GameSettings.mustRenderGfxEffects();
	}

	/// <summary>
	/// Lists the type names of every active, enabled post effect in the scene, one per line, each
	/// name once via the set.
	/// </summary>
	public static string  getActiveCameraFX ()
	{
		string str=string.Empty;
		HashSet<string> ha=new HashSet<string>();
		PostEffectsBase[] behaviours = FindObjectsOfType<PostEffectsBase>();
		foreach (PostEffectsBase pe in behaviours) {
			if (pe.isActiveAndEnabled){
				ha.Add(pe.GetType().Name);
			}
		}

		foreach (string s in ha){
			str+=s+"\n";
		}
		return str;
	}

	abstract protected void  addeffects();
	abstract protected void  removeeffects();


	/* Awake before scene is updated / initialiazed */
	void Awake ()
	{
		if (printdebug) {
			Debug.Log(this+".Awake()");
		}

		_camera = GetComponent<Camera>();
		// Inverting forces the cameraEffectsUpdate call below to see a change and apply the
		// initial state.
		this.renderingeffects=!mustRender();

		cameraEffectsUpdate();
	}

	/* check if there's a state change on mustRenderGfxEffects */
	void  cameraEffectsUpdate()
	{

		bool mr=mustRender();

		if (renderingeffects==mr) {return;}



		if (mr) {
			APIGateway.UnityCamerasHDR(true);
			if (GameSettings.isAndroid()){
				APIGateway.CardboardForceEffectRendering();
			}
		} else {
			APIGateway.CardboardForceDirectRendering();
			APIGateway.UnityCamerasHDR(false);
		}

		this.renderingeffects=mr;
		this.onChange(mr);


		if (printdebug) {
			Debug.Log(this+".effects.enabled="+this.renderingeffects);
		}
	}

	
	void Start () {
	}



	void Update(){
		cameraEffectsUpdate();
	}

	protected void onChange (bool b)
	{
		if (b){
			addeffects();
		}else{
			removeeffects();
		}
	}






}
