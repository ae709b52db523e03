// Stand-in for Unity's Standard Assets image effects (UnityStandardAssets.ImageEffects): the
// components and the settings that the game gives them; nothing is drawn.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    /// <summary>
    /// Empty here, while in Standard Assets this base checks shader support and builds the effect
    /// materials.
    /// </summary>
    public class PostEffectsBase : MonoBehaviour { }

    public class SunShafts : PostEffectsBase
    {
        public Shader simpleClearShader, sunShaftsShader;
        public float sunShaftBlurRadius, sunShaftIntensity;
    }

    public class BloomOptimized : PostEffectsBase
    {
        public Shader fastBloomShader;
        public float threshold, intensity, blurSize;
        public int blurIterations;
    }

    public class Tonemapping : PostEffectsBase
    {
        public enum TonemapperType
        {
            Photographic
        }

        public Shader tonemapper;
        public float exposureAdjustment;
        public TonemapperType type;
    }

    public enum AAMode
    {
        FXAA2
    }

    public class Antialiasing : PostEffectsBase
    {
        public Shader ssaaShader, dlaaShader, nfaaShader, shaderFXAAPreset2, shaderFXAAPreset3, shaderFXAAII, shaderFXAAIII;
        public AAMode mode;
    }
}
