// Stand-in for Unity's built-in components (camera, rendering, animation, particles, sound, 2D
// physics): plain data and small rules, no rendering, sound or physics engine. Not Unity.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public Rect rect = new Rect(0, 0, 1, 1);

        /// <summary>
        /// For an orthographic camera: the screen's centre is the camera's x, y; z is the camera's
        /// z plus the point's z.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = orthographicSize * 2 / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
        }

        internal static Camera First()
        {
            List<Camera> all = Host.Live<Camera>();
            return all.Count > 0 ? all[0] : null;
        }
    }

    public sealed class Material : Object
    {
        Dictionary<string, float> floats = new Dictionary<string, float>();
        Dictionary<string, Vector3> vectors = new Dictionary<string, Vector3>();
        public Material(string name) { this.name = name; }
        public Material(Material source)
        {
            name = source.name + " (Instance)";
            floats = new Dictionary<string, float>(source.floats);
            vectors = new Dictionary<string, Vector3>(source.vectors);
        }
        public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public void SetVector(string name, Vector3 value) { vectors[name] = value; }
        public override string ToString()
        {
            List<string> all = new List<string>();
            foreach (var f in floats) all.Add(f.Key + "=" + f.Value.ToString("0.###"));
            foreach (var v in vectors) all.Add(v.Key + "=" + v.Value);
            return name + " {" + string.Join(" ", all) + "}";
        }
    }

    public sealed class Sprite : Object
    {
        public Vector2[] uv;
        public Sprite(string name, params Vector2[] uv)
        {
            this.name = name;
            this.uv = uv.Length > 0 ? uv : new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1) };
        }
        public override string ToString() { return name; }
    }

    public sealed class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool enabled = true;
        public Material sharedMaterial;
        internal Material instance;

        /// <summary>
        /// The first read gives this renderer its own copy of its material.
        /// </summary>
        public Material material
        {
            get
            {
                if (instance == null) instance = sharedMaterial = new Material(sharedMaterial ?? new Material("Default"));
                return instance;
            }
            set { sharedMaterial = value; instance = null; }
        }
    }

    public struct AnimatorStateInfo
    {
        public int fullPathHash;
    }

    public sealed class Animator : Behaviour
    {
        public float speed = 1;
        public float normalizedTime;
        public void Play(int stateNameHash, int layer, float normalizedTime) { this.normalizedTime = normalizedTime; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { fullPathHash = gameObject.name.GetHashCode() }; }
    }

    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; } = true;
        public bool isEmitting { get { return isPlaying; } }
        public Color startColor = Color.white;
        public float startSpeed = 5, startSize = 1, gravityModifierMultiplier, rateOverTime = 10;
        public bool sizeBySpeedEnabled = true;

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public MainModule main { get { return new MainModule { ps = this }; } }
        public EmissionModule emission { get { return new EmissionModule { ps = this }; } }
        public SizeBySpeedModule sizeBySpeed { get { return new SizeBySpeedModule { ps = this }; } }

        public struct MinMaxGradient
        {
            public Color color;
            public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient { color = color }; }
        }

        public struct MinMaxCurve
        {
            public float constant;
            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve { constant = constant }; }
        }

        public struct MainModule
        {
            internal ParticleSystem ps;
            public MinMaxGradient startColor { get { return ps.startColor; } set { ps.startColor = value.color; } }
            public MinMaxCurve startSpeed { get { return ps.startSpeed; } set { ps.startSpeed = value.constant; } }
            public MinMaxCurve startSize { get { return ps.startSize; } set { ps.startSize = value.constant; } }
            public float gravityModifierMultiplier { get { return ps.gravityModifierMultiplier; } set { ps.gravityModifierMultiplier = value; } }
        }

        public struct EmissionModule
        {
            internal ParticleSystem ps;
            public MinMaxCurve rateOverTime { get { return ps.rateOverTime; } set { ps.rateOverTime = value.constant; } }
        }

        public struct SizeBySpeedModule
        {
            internal ParticleSystem ps;
            public bool enabled { get { return ps.sizeBySpeedEnabled; } set { ps.sizeBySpeedEnabled = value; } }
        }
    }

    public sealed class AudioClip : Object
    {
        public float length { get; private set; }
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
        public override string ToString() { return name; }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, spatialBlend = 1;
        public bool isPlaying;
        public void Play() { isPlaying = true; }

        /// <summary>
        /// Plays the clip from a new object at position, destroyed after the clip's length.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            GameObject go = new GameObject("One shot audio");
            go.transform.position = position;
            AudioSource source = go.AddComponent<AudioSource>();
            source.clip = clip;
            source.Play();
            Destroy(go, clip.length);
        }
    }

    public sealed class Canvas : Behaviour { }

    public sealed class CanvasGroup : Component
    {
        public float alpha = 1;
    }

    public enum ForceMode2D { Force, Impulse }

    /// <summary>
    /// Mass 1, no gravity, no drag; the frame moves it by velocity times deltaTime.
    /// </summary>
    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            velocity = velocity + force * ((mode == ForceMode2D.Force ? Time.deltaTime : 1) / mass);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 size = new Vector2(1, 1);

        internal bool Holds(Vector3 p)
        {
            Vector3 c = transform.position;
            return System.Math.Abs(p.x - c.x) <= size.x / 2 && System.Math.Abs(p.y - c.y) <= size.y / 2;
        }

        internal bool Overlaps(Collider2D o)
        {
            Vector3 a = transform.position, b = o.transform.position;
            return System.Math.Abs(a.x - b.x) < (size.x + o.size.x) / 2 && System.Math.Abs(a.y - b.y) < (size.y + o.size.y) / 2;
        }
    }

    public sealed class BoxCollider2D : Collider2D { }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        /// <summary>
        /// Hits a live box that the ray meets within distance; a box that holds the origin does
        /// not count.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            Vector3 d = (Vector3)direction / ((Vector3)direction).magnitude;
            foreach (Collider2D c in Host.Live<Collider2D>()) {
                if (!c.enabled || c.Holds(origin)) continue;
                Vector3 lo = c.transform.position - (Vector3)c.size / 2, hi = c.transform.position + (Vector3)c.size / 2;
                double near = 0, far = distance;
                if (Slab(origin.x, d.x, lo.x, hi.x, ref near, ref far) && Slab(origin.y, d.y, lo.y, hi.y, ref near, ref far)) return new RaycastHit2D { collider = c };
            }
            return new RaycastHit2D();
        }

        static bool Slab(float o, float d, float lo, float hi, ref double near, ref double far)
        {
            if (System.Math.Abs(d) < 1e-9) return o >= lo && o <= hi;
            double t1 = (lo - o) / d, t2 = (hi - o) / d;
            near = System.Math.Max(near, System.Math.Min(t1, t2));
            far = System.Math.Min(far, System.Math.Max(t1, t2));
            return near <= far;
        }
    }
}
