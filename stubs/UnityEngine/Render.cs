// Stand-in for the Unity engine: materials, shaders, textures, renderers, particle emitters (one-shot bursts that end) and GUI textures (nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();

        public static Shader Find(string name)
        {
            if (name == null) return null;
            if (!found.TryGetValue(name, out Shader s)) { s = new Shader(); s.name = name; found[name] = s; }
            return s;
        }
    }

    public class Texture : Object
    {
        protected int w, h;
        public int width { get { return w; } }
        public int height { get { return h; } }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { w = width; h = height; }
    }

    public class Material : Object
    {
        public Shader shader;
        public Color color = Color.white;
        public Texture mainTexture;
        public Vector2 mainTextureOffset;

        public Material() { }
        public Material(Material source)
        {
            name = source.name; shader = source.shader; color = source.color;
            mainTexture = source.mainTexture; mainTextureOffset = source.mainTextureOffset;
        }

        public Color GetColor(string propertyName) { return propertyName == "_Color" ? color : new Color(0f, 0f, 0f, 0f); }
        public bool HasProperty(string propertyName) { return propertyName == "_Color" || propertyName == "_MainTex"; }
        // Nothing is drawn, so the scale is not kept.
        public void SetTextureScale(string propertyName, Vector2 scale) { }
    }

    public class Renderer : Component
    {
        Material[] mats = new Material[0];
        int ownerId;   // instance id of the renderer whose own copies mats holds (a clone copies them on first use, as Unity instances materials)

        public bool enabled { get; set; } = true;

        public Material[] materials
        {
            get
            {
                if (ownerId != GetInstanceID())
                {
                    var own = new Material[mats.Length];
                    for (int i = 0; i < mats.Length; i++) own[i] = mats[i] == null ? null : new Material(mats[i]);
                    mats = own; ownerId = GetInstanceID();
                }
                return mats;
            }
            set { mats = value ?? new Material[0]; ownerId = GetInstanceID(); }
        }

        public Material material
        {
            get
            {
                Material[] m = materials;
                if (m.Length == 0) { mats = m = new Material[] { new Material() }; }
                if (m[0] == null) m[0] = new Material();
                return m[0];
            }
            set
            {
                Material[] m = materials;
                if (m.Length == 0) mats = new Material[] { value }; else m[0] = value;
            }
        }
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Transform[] bones = new Transform[0];
    }

    // Nothing is drawn. A one-shot emitter (set by the host) sends one burst the first frame it
    // emits; its particles live maxEnergy seconds, and then an autodestructing ParticleAnimator
    // destroys the object, as Unity's one-shot effects do.
    public class ParticleEmitter : Component
    {
        public bool emit = true;
        public bool oneShot;
        public float maxEnergy = 1f;
        float m_Age = -1f;

        public void ClearParticles() { }

        internal void EngineTick(float dt)
        {
            if (!oneShot || (m_Age < 0f && !emit)) return;
            m_Age = m_Age < 0f ? 0f : m_Age + dt;
            ParticleAnimator animator = GetComponent<ParticleAnimator>();
            if (m_Age >= maxEnergy && animator != null && animator.autodestruct) Destroy(gameObject);
        }
    }

    public class ParticleAnimator : Component
    {
        public bool autodestruct;
    }

    public class GUITexture : Behaviour
    {
        public Texture texture;
    }
}
