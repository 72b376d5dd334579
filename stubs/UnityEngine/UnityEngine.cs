// A plain stand-in for the Unity 4 engine, not Unity: only the members that the game's scripts and the
// example call, and the host's frame loop that the scripts rely on. No rendering, audio or physics
// simulation: colliders are boxes, and sounds, animations, new and destroyed objects and loads print a line.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine {

  public struct Vector2 {
    public float x, y;
    public Vector2 (float x, float y) { this.x = x; this.y = y; }
  }

  public struct Vector3 {
    public float x, y, z;
    public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 zero => default;
    public static implicit operator N.Vector3 (Vector3 v) => new N.Vector3(v.x, v.y, v.z);
    public static implicit operator Vector3 (N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
    public static Vector3 operator + (Vector3 a, Vector3 b) => (N.Vector3)a + (N.Vector3)b;
    public static Vector3 operator - (Vector3 a, Vector3 b) => (N.Vector3)a - (N.Vector3)b;
    public static Vector3 operator * (Vector3 a, float f) => (N.Vector3)a * f;
    public static float Distance (Vector3 a, Vector3 b) => N.Vector3.Distance(a, b);
    public override string ToString () => $"({x:0.00}, {y:0.00}, {z:0.00})";
  }

  public struct Quaternion {
    internal N.Quaternion q;
    internal Quaternion (N.Quaternion q) { this.q = q; }
    public static Quaternion Slerp (Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Slerp(a.q, b.q, t));
  }

  public struct Color {
    public float r, g, b, a;
    public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
  }

  public static class Mathf {
    /// <summary>
    /// Math.Clamp throws when min is above max, unlike Unity's Mathf.Clamp, which returns a value
    /// without an error.
    /// </summary>
    public static float Clamp (float value, float min, float max) => Math.Clamp(value, min, max);
  }

  public class Object {
    internal bool dying, gone;
    public virtual string name { get; set; }
    internal virtual bool Gone => gone;
    // a destroyed object compares equal to null, as in Unity
    public static bool operator == (Object a, Object b) => ReferenceEquals(a, b) || (a is null || a.Gone) && (b is null || b.Gone);
    public static bool operator != (Object a, Object b) => !(a == b);
    public static Object Instantiate (Object original) {
      Console.WriteLine("new " + original.name);
      return Engine.Copy((GameObject)original, null);
    }
    public static void Destroy (Object obj) {
      Console.WriteLine("destroy " + obj.name);
      obj.dying = true;
    }
  }

  public class GameObject : Object {
    internal List<Component> parts = new List<Component>();
    internal bool active = true;
    /// <summary>
    /// An object given no tag has a null tag in this stub, where Unity gives "Untagged".
    /// </summary>
    public string tag;
    public GameObject (string name) {
      this.name = name;
      AddComponent<Transform>();
      Engine.objects.Add(this);
    }
    public Transform transform => (Transform)parts[0];
    public Renderer renderer => GetComponent<Renderer>();
    public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
    public void SetActive (bool value) { active = value; }
    public T GetComponent<T> () where T : Component => parts.OfType<T>().FirstOrDefault();
    public T AddComponent<T> () where T : Component, new() => (T)Attach(new T());
    internal Component Attach (Component c) {
      c.gameObject = this;
      parts.Add(c);
      Engine.Send(c, "Awake");
      return c;
    }
    internal IEnumerable<GameObject> Tree () => transform.children.SelectMany(t => t.gameObject.Tree()).Prepend(this);
    public static GameObject Find (string name) => Engine.Live().FirstOrDefault(g => g.name == name);
    /// <summary>
    /// Any tag gives an array here, possibly empty, while Unity throws for a tag not defined in the
    /// project.
    /// </summary>
    public static GameObject[] FindGameObjectsWithTag (string tag) => Engine.Live().Where(g => g.tag == tag).ToArray();
  }

  public class Component : Object {
    public GameObject gameObject { get; internal set; }
    public override string name { get => gameObject.name; set => gameObject.name = value; }
    internal override bool Gone => gameObject.Gone;
    public Transform transform => gameObject.transform;
    public Renderer renderer => gameObject.renderer;
    public AudioSource audio => GetComponent<AudioSource>();
    public T GetComponent<T> () where T : Component => gameObject.GetComponent<T>();
    internal Component Clone () => (Component)MemberwiseClone();
  }

  public class MonoBehaviour : Component {
    internal bool started;
  }

  public class Transform : Component {
    const float D = MathF.PI / 180;
    Transform up;
    internal List<Transform> children = new List<Transform>();
    internal N.Quaternion localRotation = N.Quaternion.Identity;
    public Vector3 localPosition;
    public Transform parent {
      get => up;
      set {
        Vector3 p = position;
        Quaternion r = rotation;
        up?.children.Remove(this);
        up = value;
        up?.children.Add(this);
        position = p;
        rotation = r;
      }
    }
    public Vector3 position {
      get => up is null ? localPosition : up.position + (Vector3)N.Vector3.Transform(localPosition, up.rotation.q);
      set => localPosition = up is null ? value : (Vector3)N.Vector3.Transform(value - up.position, N.Quaternion.Inverse(up.rotation.q));
    }
    public Quaternion rotation {
      get => new Quaternion(up is null ? localRotation : up.rotation.q * localRotation);
      set => localRotation = up is null ? value.q : N.Quaternion.Inverse(up.rotation.q) * value.q;
    }
    public Vector3 eulerAngles { get => Euler(rotation.q); set => rotation = new Quaternion(Rotation(value)); }
    public Vector3 localEulerAngles { get => Euler(localRotation); set => localRotation = Rotation(value); }
    public Vector3 forward => N.Vector3.Transform(N.Vector3.UnitZ, rotation.q);
    public void LookAt (Vector3 target) {
      N.Vector3 d = N.Vector3.Normalize(target - position);
      eulerAngles = new Vector3(-MathF.Asin(d.Y) / D, MathF.Atan2(d.X, d.Z) / D, 0);
    }
    // Unity's angles: z, then x, then y, each in [0, 360)
    static N.Quaternion Rotation (Vector3 e) => N.Quaternion.CreateFromYawPitchRoll(e.y * D, e.x * D, e.z * D);
    static Vector3 Euler (N.Quaternion q) {
      N.Vector3 f = N.Vector3.Transform(N.Vector3.UnitZ, q), r = N.Vector3.Transform(N.Vector3.UnitX, q), u = N.Vector3.Transform(N.Vector3.UnitY, q);
      return new Vector3(Angle(MathF.Asin(Math.Clamp(-f.Y, -1, 1))), Angle(MathF.Atan2(f.X, f.Z)), Angle(MathF.Atan2(r.Y, u.Y)));
    }
    static float Angle (float radians) => (radians / D + 360) % 360;
  }

  public class Material {
    public Color color;
  }

  public class Renderer : Component {
    public bool enabled = true;
    public Material material = new Material();
  }

  public class TextMesh : Component {
    public string text;
  }

  public class AudioClip : Object {}

  public class AudioSource : Component {
    public void PlayOneShot (AudioClip clip) => Console.WriteLine("sound " + clip.name);
  }

  public class Animation : Component {
    public void Play (string animation) => Console.WriteLine("animation " + animation);
  }

  public class Rigidbody : Component {
    public Vector3 velocity;
    public bool isKinematic;
  }

  public class Collider : Component {
    public bool isTrigger;
    public Vector3 size = new Vector3(1, 1, 1);
    public Rigidbody attachedRigidbody => GetComponent<Rigidbody>();
    internal bool Overlaps (Collider other) {
      N.Vector3 d = N.Vector3.Abs(transform.position - other.transform.position), s = ((N.Vector3)size + (N.Vector3)other.size) / 2;
      return d.X < s.X && d.Y < s.Y && d.Z < s.Z;
    }
  }

  public class CharacterController : Collider {
    public void Move (Vector3 motion) {
      // The controller moves the full motion even into solid colliders and reports each overlap
      // afterwards, unlike Unity's Move, which stops the controller at them.
      transform.position += motion;
      foreach (Collider c in Engine.Colliders())
        if (!c.isTrigger && c.gameObject != gameObject && Overlaps(c))
          Engine.Send(gameObject, "OnControllerColliderHit", new ControllerColliderHit { collider = c, moveDirection = motion });
    }
  }

  public class ControllerColliderHit {
    public Collider collider;
    public Vector3 moveDirection;
  }

  public struct Ray {
    public Vector3 origin, direction;
  }

  public struct RaycastHit {
    public Collider collider;
    public Vector3 point;
  }

  // an orthographic camera: one world unit a screen unit, the screen's centre on the camera
  public class Camera : Component {
    public Ray ScreenPointToRay (Vector3 position) => new Ray { origin = transform.position + new Vector3(position.x, position.y, 0), direction = transform.forward };
  }

  public static class Physics {
    public static bool Raycast (Ray ray, out RaycastHit hit) {
      hit = default;
      float best = float.MaxValue;
      foreach (Collider c in Engine.Colliders()) {
        N.Vector3 o = ray.origin, d = ray.direction, p = c.transform.position, h = (N.Vector3)c.size / 2;
        N.Vector3 a = (p - h - o) / d, b = (p + h - o) / d, near = N.Vector3.Min(a, b), far = N.Vector3.Max(a, b);
        float enter = Math.Max(near.X, Math.Max(near.Y, near.Z)), exit = Math.Min(far.X, Math.Min(far.Y, far.Z));
        // A ray that starts inside a box hits it here (enter below zero, exit at or above zero),
        // unlike Unity, which does not report colliders the ray starts inside.
        if (enter <= exit && exit >= 0 && enter < best) {
          best = enter;
          hit = new RaycastHit { collider = c, point = ray.origin + ray.direction * enter };
        }
      }
      return hit.collider != null;
    }
  }

  public enum TouchPhase { Began, Stationary, Ended, Canceled }

  public struct Touch {
    public Vector2 position;
    public TouchPhase phase;
  }

  public enum KeyCode { T }

  public static class Input {
    public static Touch[] touches = new Touch[0];
    public static List<KeyCode> keys = new List<KeyCode>();
    public static bool GetKey (KeyCode key) => keys.Contains(key);
  }

  public static class Time {
    public static float timeScale = 1;
  }

  public static class Application {
    public static string loadedLevelName;
    internal static string next;
    public static Action<string> build;
    public static void LoadLevel (string name) {
      Console.WriteLine("load " + name);
      next = name;
    }
  }

  public static class Resources {
    static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
    public static void Add (GameObject prefab) {
      prefabs[prefab.name] = prefab;
      foreach (GameObject g in prefab.Tree()) Engine.objects.Remove(g);
    }
    /// <summary>
    /// The type argument is ignored, and the name looks up a prefab given to Add; Unity loads from
    /// a Resources folder and returns null for an asset of another type.
    /// </summary>
    public static Object Load (string path, Type type) => prefabs.GetValueOrDefault(path);
  }

  // the host: the objects of the level, and its frame
  public static class Engine {
    public static List<GameObject> objects = new List<GameObject>();
    static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

    internal static List<GameObject> Live () => objects.Where(g => g.activeInHierarchy).ToList();
    internal static List<Collider> Colliders () => Live().SelectMany(g => g.parts.OfType<Collider>()).ToList();

    internal static void Send (Component c, string message, params object[] args) {
      try {
        c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, args);
      } catch (TargetInvocationException e) {
        Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
      }
    }

    internal static void Send (GameObject g, string message, params object[] args) {
      if (g.activeInHierarchy) foreach (Component c in g.parts.ToList()) Send(c, message, args);
    }

    internal static GameObject Copy (GameObject original, Transform parent) {
      GameObject g = new GameObject(original.name) { tag = original.tag, active = original.active };
      Transform t = g.transform, o = original.transform;
      t.parent = parent;
      t.localPosition = o.localPosition;
      t.localRotation = o.localRotation;
      foreach (Component c in original.parts.Skip(1)) {
        // MemberwiseClone copies fields as they are, so a cloned script's references to objects in
        // the original's hierarchy still point at the original, where Unity's Instantiate remaps
        // them to the copy.
        Component k = c.Clone();
        if (k is MonoBehaviour b) b.started = false;
        g.Attach(k);
      }
      foreach (Transform c in o.children) Copy(c.gameObject, t);
      return g;
    }

    static void Remove (GameObject g) {
      if (!objects.Remove(g)) return;
      g.gone = true;
      foreach (Component c in g.parts) Send(c, "OnDestroy");
    }

    static void Each (string message) {
      foreach (GameObject g in Live()) Send(g, message);
    }

    public static void Frame () {
      foreach (MonoBehaviour b in Live().SelectMany(g => g.parts.OfType<MonoBehaviour>()).Where(b => !b.started)) {
        b.started = true;
        Send(b, "Start");
      }
      if (Time.timeScale > 0) {
        Each("FixedUpdate");
        HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
        List<Collider> cs = Colliders();
        // Here a trigger event needs only one trigger in the pair, while Unity also needs a
        // Rigidbody or CharacterController on one of them.
        foreach (Collider a in cs)
          foreach (Collider b in cs)
            if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && a.Overlaps(b)) now.Add((a, b));
        foreach ((Collider a, Collider b) in now.Except(touching)) Send(a.gameObject, "OnTriggerEnter", b);
        foreach ((Collider a, Collider b) in touching.Except(now)) Send(a.gameObject, "OnTriggerExit", b);
        touching = now;
      }
      Each("Update");
      Each("LateUpdate");
      foreach (GameObject g in objects.Where(g => g.dying).SelectMany(g => g.Tree()).ToList()) Remove(g);
      if (Application.next != null) {
        foreach (GameObject g in objects.ToList()) Remove(g);
        touching.Clear();
        Application.loadedLevelName = Application.next;
        Application.next = null;
        Application.build(Application.loadedLevelName);
      }
    }
  }
}
