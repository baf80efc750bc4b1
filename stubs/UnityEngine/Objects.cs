// Stand-in for Unity's engine (UnityEngine), which cannot run here: objects, game objects and the
// components the game's scripts use. Drawing, sound and physics are plain holders of values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name = "";
        internal bool destroyed;

        static bool IsNull(Object o) => (object)o == null || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";

        /// <summary>Destroyed at the end of the frame, as in Unity.</summary>
        public static void Destroy(Object o) { if (!IsNull(o)) Player.pendingDestroy.Add(o); }
        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o is Component c ? c.gameObject : o as GameObject;
            if (go != null) go.keptOnLoad = true;
        }
        /// <summary>
        /// Unity also instantiates a component (cloning its whole game object) or any other Object.
        /// This stub accepts only a GameObject and throws ArgumentException for anything else.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            if (!(original is GameObject source)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject clone = new GameObject(source.name + "(Clone)", true);
            clone.tag = source.tag;
            foreach (Component c in source.components)
            {
                Component copy = (Component)c.MemberwiseClone();
                copy.gameObject = clone;
                copy.Cloned();
                clone.components.Add(copy);
            }
            clone.transform = (Transform)clone.components[0];
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Player.Register(clone);
            return clone;
        }
    }

    public sealed class GameObject : Object
    {
        /// <summary>
        /// Any string is accepted as a tag here, whereas Unity throws when a tag that is not
        /// defined in the project is set.
        /// </summary>
        public string tag = "Untagged";
        internal List<Component> components = new List<Component>();
        internal bool keptOnLoad;
        internal bool isTemplate;
        public Transform transform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components) : this(name, true)
        {
            Player.Register(this);
            foreach (Type t in components) AddComponent(t);
        }
        internal GameObject(string name, bool bare)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            this.components.Add(transform);
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            if (!isTemplate) Player.Added(c);
            return c;
        }
        public Component AddComponent(string className) => AddComponent(Player.FindType(className));
        public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
        internal IEnumerable<MonoBehaviour> Behaviours => components.OfType<MonoBehaviour>().ToList();

        public Renderer renderer => GetComponent<Renderer>();
        public GUITexture guiTexture => GetComponent<GUITexture>();
        public GUIText guiText => GetComponent<GUIText>();
        public Animation animation => GetComponent<Animation>();
        public Collider collider => GetComponent<Collider>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Camera camera => GetComponent<Camera>();

        /// <summary>
        /// Unity's Find skips inactive objects. This stub returns the first undestroyed object with
        /// the name, having no notion of active.
        /// </summary>
        public static GameObject Find(string name) => Player.live.FirstOrDefault(g => g.name == name && !g.destroyed);
        public static GameObject FindWithTag(string tag) => Player.live.FirstOrDefault(g => g.tag == tag && !g.destroyed);
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
        /// <summary>
        /// Unity gives each primitive a collider of its own shape (a sphere gets a SphereCollider,
        /// a capsule a CapsuleCollider). This stub always adds a MeshRenderer and a BoxCollider.
        /// </summary>
        public static GameObject CreatePrimitive(PrimitiveType type) => new GameObject(type.ToString(), typeof(MeshRenderer), typeof(BoxCollider));
    }

    public class Component : Object
    {
        public GameObject gameObject;
        /// <summary>Called on a copy made by Instantiate, to copy what the copy must not share.</summary>
        internal virtual void Cloned() { }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public new string name => gameObject.name;
        public Renderer renderer => gameObject.renderer;
        public GUITexture guiTexture => gameObject.guiTexture;
        public GUIText guiText => gameObject.guiText;
        public Animation animation => gameObject.animation;
        public Collider collider => gameObject.collider;
        public Rigidbody rigidbody => gameObject.rigidbody;
        public AudioSource audio => gameObject.audio;
    }

    public class Transform : Component
    {
        Quaternion rot = Quaternion.identity;
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        /// <summary>
        /// Having no parent here, the local position is the world position. In Unity it is relative
        /// to the parent transform.
        /// </summary>
        public Vector3 localPosition { get => position; set => position = value; }
        public Quaternion rotation { get => rot; set => rot = value.Normalized(); }
        public void Rotate(float x, float y, float z) => rotation = rot * Quaternion.Euler(x, y, z);
        public void Rotate(Vector3 eulers) => Rotate(eulers.x, eulers.y, eulers.z);
        public void Translate(Vector3 v) => position = position + Rotated(v);
        Vector3 Rotated(Vector3 v)
        {
            Quaternion p = rot * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-rot.x, -rot.y, -rot.z, rot.w);
            return new Vector3(p.x, p.y, p.z);
        }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public static void print(object message) => Debug.Log(message);
        public Coroutine StartCoroutine(IEnumerator routine) => Player.StartCoroutine(this, routine);
    }

    public class Coroutine { }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Always returns a new shader under the given name, where Unity returns null for a shader
        /// it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Shader shader;
        public Color color = Color.white;
        public Texture mainTexture;
        public Vector2 mainTextureOffset;
        public Vector2 mainTextureScale = new Vector2(1, 1);
        public Material() { }
        public Material(Material source) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; mainTextureOffset = source.mainTextureOffset; mainTextureScale = source.mainTextureScale; name = source.name; }
        /// <summary>
        /// Only _MainTex is honoured and any other property name is ignored, while Unity sets the
        /// offset of whatever texture property is named.
        /// </summary>
        public void SetTextureOffset(string propertyName, Vector2 offset) { if (propertyName == "_MainTex") mainTextureOffset = offset; }
        public void SetTextureScale(string propertyName, Vector2 scale) { if (propertyName == "_MainTex") mainTextureScale = scale; }
    }

    public class Renderer : Component
    {
        public Material[] materials = new Material[] { new Material() };
        /// <summary>
        /// Returns and replaces the first material directly. Unity's renderer.material instead
        /// copies the shared material on first access, so changes stay on that renderer.
        /// </summary>
        public Material material { get => materials[0]; set => materials[0] = value; }
        internal override void Cloned() => materials = materials.Select(m => m == null ? null : new Material(m)).ToArray();
    }

    public class MeshRenderer : Renderer { }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    /// <summary>RGBA32, as a new Texture2D is in the engine: each channel a byte, clamped to 0-1 and
    /// rounded when set (a NaN is stored as 0).</summary>
    public class Texture2D : Texture
    {
        byte[] data;
        public Texture2D(int width, int height)
        {
            this.width = width; this.height = height;
            data = new byte[width * height * 4];
        }
        /// <summary>An image of 8-bit RGBA rows from the top, as a PNG decoder gives them.</summary>
        internal Texture2D(int width, int height, byte[] rowsFromTop) : this(width, height)
        {
            for (int y = 0; y < height; y++)
                Array.Copy(rowsFromTop, (height - 1 - y) * width * 4, data, y * width * 4, width * 4);
        }
        static byte Channel(float v) => v > 0 ? v < 1 ? (byte)(v * 255 + 0.5f) : (byte)255 : (byte)0;
        /// <summary>All pixels, row by row from the bottom.</summary>
        public Color[] GetPixels() => GetPixels(0, 0, width, height);
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            Color[] block = new Color[blockWidth * blockHeight];
            for (int row = 0; row < blockHeight; row++)
                for (int column = 0, i = ((y + row) * width + x) * 4; column < blockWidth; column++, i += 4)
                    block[row * blockWidth + column] = new Color(data[i] / 255f, data[i + 1] / 255f, data[i + 2] / 255f, data[i + 3] / 255f);
            return block;
        }
        public Color GetPixel(int x, int y) => GetPixels(x, y, 1, 1)[0];
        public void SetPixel(int x, int y, Color color) => SetPixels(x, y, 1, 1, new[] { color });
        public void SetPixels(Color[] colors) => SetPixels(0, 0, width, height, colors);
        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            for (int row = 0; row < blockHeight; row++)
                for (int column = 0, i = ((y + row) * width + x) * 4; column < blockWidth; column++, i += 4)
                {
                    Color c = colors[row * blockWidth + column];
                    data[i] = Channel(c.r); data[i + 1] = Channel(c.g); data[i + 2] = Channel(c.b); data[i + 3] = Channel(c.a);
                }
        }
        /// <summary>
        /// An empty body: pixels set by SetPixels are already read back here, while in Unity the
        /// changes reach the rendered texture only after Apply.
        /// </summary>
        public void Apply() { }
    }

    public class Font : Object { }

    public class AudioClip : Object { }

    public class TextAsset : Object
    {
        public string text;
        public override string ToString() => text;
    }

    public class GUIText : Behaviour
    {
        public string text = "";
        public Font font;
        Material mat;
        public Material material { get => mat ??= new Material(); set => mat = value; }
        public Vector2 pixelOffset;
        public TextAnchor anchor;
        public TextAlignment alignment;
    }

    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Rect pixelInset;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        /// <summary>No sound device: plays nothing.</summary>
        public void Play() { }
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public bool freezeRotation;
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public void MovePosition(Vector3 position) => transform.position = position;
    }

    public class Collider : Component
    {
        public bool isTrigger;
        /// <summary>
        /// The base collider never reports a hit here, while Unity's colliders of every shape test
        /// the ray against themselves; only BoxCollider overrides it.
        /// </summary>
        public virtual bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = default;
            return false;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
        /// <summary>World-space box: the unit box scaled by localScale, rotation left out.</summary>
        internal void Bounds(out Vector3 min, out Vector3 max)
        {
            Vector3 s = transform.localScale, c = transform.position + center;
            Vector3 half = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) * 0.5f;
            min = c - half; max = c + half;
        }
        internal bool Overlaps(BoxCollider other)
        {
            Bounds(out Vector3 a0, out Vector3 a1);
            other.Bounds(out Vector3 b0, out Vector3 b1);
            return a0.x <= b1.x && b0.x <= a1.x && a0.y <= b1.y && b0.y <= a1.y && a0.z <= b1.z && b0.z <= a1.z;
        }
        public override bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = default;
            Bounds(out Vector3 min, out Vector3 max);
            float near = 0, far = distance;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f) { if (o[i] < lo[i] || o[i] > hi[i]) return false; continue; }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far) return false;
            }
            hitInfo = new RaycastHit { distance = near };
            return true;
        }
    }

    public class AnimationClip : Object
    {
        public float length = 1;
        public WrapMode wrapMode = WrapMode.Once;
    }

    public class AnimationState
    {
        public string name;
        public float length;
        public WrapMode wrapMode;
        public float time;
        internal bool playing;
        public float normalizedTime => length > 0 ? time / length : 0;
    }

    /// <summary>Named clips; a queued clip starts when the clips before it have ended.</summary>
    public class Animation : Behaviour, IEnumerable
    {
        List<AnimationState> states = new List<AnimationState>();
        List<string> queue = new List<string>();
        public void AddClip(AnimationClip clip, string newName) => states.Add(new AnimationState { name = newName, length = clip.length, wrapMode = clip.wrapMode });
        public AnimationState this[string name] => states.FirstOrDefault(s => s.name == name);
        public IEnumerator GetEnumerator() => states.GetEnumerator();
        public bool isPlaying => states.Any(s => s.playing);
        public bool IsPlaying(string name) => this[name]?.playing == true;
        public bool Play(string name)
        {
            AnimationState state = this[name];
            if (state == null) return false;
            foreach (AnimationState s in states) if (s != state) { s.playing = false; s.time = 0; }
            if (!state.playing) state.time = 0;
            state.playing = true;
            return true;
        }
        /// <summary>
        /// Switches at once with no blend, whereas Unity fades the new clip in over a short time.
        /// </summary>
        public void CrossFade(string name) => Play(name);
        public void PlayQueued(string name)
        {
            if (!isPlaying) Play(name);
            else if (!queue.Contains(name)) queue.Add(name);
        }
        public void CrossFadeQueued(string name) => PlayQueued(name);

        /// <summary>Advances the playing clip; a Once clip stops at the end of its cycle.</summary>
        internal void Advance(float deltaTime)
        {
            foreach (AnimationState s in states.Where(s => s.playing).ToList())
            {
                float before = s.time;
                s.time += deltaTime;
                if (s.wrapMode != WrapMode.Loop && s.length > 0 && Math.Floor(s.time / s.length) > Math.Floor(before / s.length))
                {
                    s.playing = false;
                    s.time = 0;
                    if (queue.Count > 0) { string next = queue[0]; queue.RemoveAt(0); Play(next); }
                }
            }
        }
    }

    /// <summary>Looks straight down the y axis: screen x is world x, screen y is world z, and the
    /// depth is the distance below the camera.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public static Camera main => GameObject.FindWithTag("MainCamera")?.camera;
        float UnitsPerPixel => 2 * orthographicSize / Screen.height;
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y - p.z, c.z + (p.y - Screen.height / 2f) * UnitsPerPixel);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.z - c.z) / UnitsPerPixel + Screen.height / 2f, c.y - p.y);
        }
        public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), new Vector3(0, -1, 0));
    }
}
