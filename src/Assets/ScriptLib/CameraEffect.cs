/*
 * Concrete effect set for CameraEffectBase: when effects turn on it attaches sun shafts, bloom,
 * tonemapping and antialiasing components to the camera and configures them, and when they turn
 * off it destroys them.
 */
using UnityEngine;
using System;
using UnityStandardAssets.ImageEffects;

public class CameraEffect : CameraEffectBase {

	/* list of components */
	private SunShafts shaft;
	private BloomOptimized bloom;
	private UnityStandardAssets.ImageEffects.Tonemapping tnm;
	private UnityStandardAssets.ImageEffects.Antialiasing aa;

	public CameraEffect() : base(){}

	/* Remove image effects components */
	override protected void removeeffects(){
		// References stay set after Destroy; once destroyed, Unity's == null reports true, so
		// addeffects recreates them.
		if (shaft != null) {Destroy(shaft);}
		if (bloom != null) {Destroy(bloom);}
		if (tnm != null) {Destroy(tnm);}
		if (aa != null) {Destroy(aa);}
	}

	/* add image effects components */
	override protected void addeffects () {
		// Each component is added only when missing, so a repeated enable reuses existing ones.
		if (shaft == null) { shaft = gameObject.AddComponent<SunShafts>();}
		if (bloom == null) { bloom = gameObject.AddComponent<BloomOptimized>();}
		if (tnm == null) { tnm = gameObject.AddComponent<Tonemapping>();}
		if (aa == null) { aa = gameObject.AddComponent<Antialiasing>();}

		/* overrides the defaults */
		aa.ssaaShader=Shader.Find("Hidden/SSAA");
		// Shaders are looked up by name at runtime; Shader.Find returns null for a shader not
		// included in the build.
		aa.dlaaShader=Shader.Find("Hidden/DLAA");
		aa.nfaaShader=Shader.Find("Hidden/NFAA");
		aa.shaderFXAAPreset2=Shader.Find("Hidden/FXAA Preset 2");
		aa.shaderFXAAPreset3=Shader.Find("Hidden/FXAA Preset 3");
		aa.shaderFXAAII=Shader.Find("Hidden/FXAA II");
		aa.shaderFXAAIII=Shader.Find("Hidden/FXAA III (Console)");

		shaft.simpleClearShader = Shader.Find("Hidden/SimpleClear");
		shaft.sunShaftsShader = Shader.Find("Hidden/SunShaftsComposite");
		/* override the defaults */
		bloom.fastBloomShader=Shader.Find("Hidden/FastBloom");
		tnm.tonemapper = Shader.Find("Hidden/Tonemapper");

		/* defaults */
		bloom.threshold=0.25f;
		bloom.intensity=1.5f;
		bloom.blurIterations=2;
		bloom.blurSize=3;

		tnm.exposureAdjustment=1.5f;
		tnm.type=UnityStandardAssets.ImageEffects.Tonemapping.TonemapperType.Photographic;

		aa.mode=AAMode.FXAA2;

		/* sun shafts */
		shaft.sunShaftBlurRadius = 7f;
		shaft.sunShaftIntensity = 0.05f;
	}
}
