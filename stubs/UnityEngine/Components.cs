// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI): the built-in components and assets
// that the game uses. They keep their state (what is enabled, shown, playing, triggered) and draw
// and play nothing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public bool hdr { get; set; }
        public float[] layerCullDistances { get; set; } = new float[32];

        public static Camera main
        {
            get { return allCameras.FirstOrDefault(c => c.tag == "MainCamera"); }
        }

        public static Camera[] allCameras
        {
            get { return FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray(); }
        }
    }

    public class Renderer : Component
    {
        Material _material;

        public bool enabled { get; set; } = true;
        /// <summary>
        /// Here visible only means enabled and active; in Unity isVisible also needs some camera to
        /// be rendering the object.
        /// </summary>
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }

        public Material material
        {
            get { return _material ?? (_material = new Material { name = name }); }
            set { _material = value; }
        }
    }

    public sealed class MeshRenderer : Renderer { }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public sealed class TextMesh : Component
    {
        public string text { get; set; } = string.Empty;
        public Color color { get; set; } = new Color(1, 1, 1, 1);
    }

    public class Collider : Component
    {
        /* the ray against the box of the object: a unit cube at its world pose and scale */
        public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit();
            Quaternion inv = Quaternion.Inverse(transform.rotation);
            Vector3 scale = transform.lossyScale;
            Vector3 o = Vector3.Divide(inv * (ray.origin - transform.position), scale);
            Vector3 d = Vector3.Divide(inv * ray.direction, scale);
            float near = 0, far = maxDistance;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-9)
                {
                    if (Math.Abs(os[i]) > 0.5f) return false;
                    continue;
                }
                float t1 = (-0.5f - os[i]) / ds[i], t2 = (0.5f - os[i]) / ds[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far) return false;
            }
            // Only the distance is filled in; Unity also sets point, normal and collider.
            hit.distance = near;
            return true;
        }
    }

    public sealed class BoxCollider : Collider { }

    public sealed class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public float speed { get; set; } = 1;
        public List<string> triggers { get; } = new List<string>();
        /// <summary>
        /// Triggers are only appended and never consumed, unlike Unity, where a transition resets a
        /// trigger.
        /// </summary>
        public void SetTrigger(string name) { triggers.Add(name); }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool b) && b; }
        public IEnumerable<string> trueBools { get { return bools.Where(b => b.Value).Select(b => b.Key); } }
    }

    public sealed class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        readonly Dictionary<string, float> until = new Dictionary<string, float>();

        public bool playAutomatically { get; set; } = true;
        public void AddClip(AnimationClip clip, string name) { clips[name] = clip; }

        public bool Play(string name)
        {
            if (!clips.TryGetValue(name, out AnimationClip clip) || clip == null) return false;
            until[name] = Time.time + clip.length;
            return true;
        }

        /// <summary>
        /// Blend here is Play and never stops other clips; in Unity, Play stops the others in the
        /// same layer, and Blend fades weights.
        /// </summary>
        public bool Blend(string name) { return Play(name); }
        public bool IsPlaying(string name) { return until.TryGetValue(name, out float t) && Time.time < t; }
    }

    public sealed class AudioSource : Behaviour
    {
        float samples, since;

        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }

        /* while playing, the position goes on with game time at the clip's frequency */
        public int timeSamples
        {
            // Position and isPlaying keep going past the clip's length, unlike Unity, which stops
            // a non-looping clip at its end.
            get { return (int)(samples + (isPlaying ? (Time.time - since) * clip.frequency : 0)); }
            set { samples = value; since = Time.time; }
        }

        public void Play() { samples = timeSamples; since = Time.time; isPlaying = clip != null; }
        public void Pause() { samples = timeSamples; isPlaying = false; }
    }

    public sealed class ParticleSystem : Component
    {
        public uint randomSeed { get; set; }
        public bool isPlaying { get; private set; }
        public float time { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Clear() { time = 0; }

        public void Simulate(float t)
        {
            time += t;
            isPlaying = false;
        }
    }

    public sealed class Terrain : Behaviour
    {
        public TerrainData terrainData { get; set; }
        public static Terrain activeTerrain { get { return FindObjectsOfType<Terrain>().FirstOrDefault(t => t.enabled); } }
    }

    public sealed class TerrainData : Object
    {
        float[,] heights = new float[0, 0];

        public Vector3 size { get; set; }
        public int heightmapWidth { get { return heights.GetLength(1); } }
        public int heightmapHeight { get { return heights.GetLength(0); } }
        /// <summary>
        /// The offset is ignored and the whole heightmap is replaced, so its size becomes that of
        /// the array; Unity writes the block at x, y into a fixed-size heightmap.
        /// </summary>
        public void SetHeights(int x, int y, float[,] h) { heights = (float[,])h.Clone(); }

        public float[,] GetHeights(int x, int y, int width, int height)
        {
            var h = new float[height, width];
            for (int j = 0; j < height; j++)
                for (int i = 0; i < width; i++)
                    h[j, i] = heights[y + j, x + i];
            return h;
        }
    }

    public sealed class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void SetColor(string name, Color c) { colors[name] = c; }
        public Color GetColor(string name) { return colors.TryGetValue(name, out Color c) ? c : Color.clear; }
    }

    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        public static Shader Find(string name)
        {
            // An unknown name gives a new shader here, where Unity returns null.
            if (!shaders.TryGetValue(name, out Shader s)) shaders[name] = s = new Shader { name = name };
            return s;
        }
    }

    public sealed class Font : Object { }

    public sealed class Sprite : Object { }

    public sealed class AnimationClip : Object
    {
        public float length { get; set; } = 1;
    }

    public sealed class AudioClip : Object
    {
        public float length { get; set; }
        public int frequency { get; set; }
    }
}

namespace UnityEngine.UI
{
    public sealed class Text : Behaviour
    {
        public string text { get; set; } = string.Empty;
    }
}
