// Stand-in for the Unity engine's core (UnityEngine): only the members the game calls, one static
// world, a plain 2D physics, no rendering.
// Player is the stand-in's own entry: it runs a frame of the player loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public class Object
{
    internal bool destroyed;

    public virtual string name { get; set; }

    static bool Alive(Object o) => o is not null && !o.destroyed;
    public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
    public static bool operator !=(Object a, Object b) => !(a == b);

    /// <summary>
    /// Destroy takes effect at once here, removing a component from its object immediately; Unity
    /// delays destruction until after the current Update loop.
    /// </summary>
    public static void Destroy(Object o)
    {
        if (o is GameObject g)
            g.Kill();
        else if (o is Component c)
        {
            c.gameObject.components.Remove(c);
            c.destroyed = true;
        }
    }

    public static T[] FindObjectsOfType<T>() where T : Object =>
        GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();

    public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

    /// <summary>Copies the whole tree; fields that point into the original tree point at the copies.</summary>
    public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
    {
        var map = new Dictionary<Object, Object>();
        // Only a component can be copied here, since a GameObject original fails this cast; Unity
        // also instantiates GameObjects.
        var root = Copy(((Component)(Object)original).gameObject, map);
        foreach (var copy in map.Values)
            for (var type = copy.GetType(); type != null; type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var value = field.GetValue(copy);
                    if (value is Object o && map.TryGetValue(o, out var mapped))
                        field.SetValue(copy, mapped);
                    else if (value is Object[] array)
                    {
                        var copied = (Object[])array.Clone();
                        for (int i = 0; i < array.Length; i++)
                            if (array[i] is not null && map.TryGetValue(array[i], out var item))
                                copied[i] = item;
                        field.SetValue(copy, copied);
                    }
                }
        root.transform.SetParent(parent, worldPositionStays);
        Player.Wake(root);
        return (T)map[original];
    }

    static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
    {
        var copy = (GameObject)original.MemberwiseClone();
        map[original] = copy;
        copy.components = new List<Component>();
        GameObject.all.Add(copy);
        foreach (var component in original.components)
        {
            // Copies are shallow: a list or other reference field that is not an Object or Object
            // array is shared with the original, while Unity copies only serialized fields and
            // starts the rest fresh.
            var c = (Component)component.MemberwiseClone();
            if (c is MonoBehaviour m)
                m.awoken = m.started = false;
            map[component] = c;
            copy.components.Add(c);
        }
        var transform = (Transform)map[original.transform];
        transform.children = new List<Transform>();
        foreach (var child in original.transform.children)
        {
            Copy(child.gameObject, map);
            transform.children.Add((Transform)map[child]);
        }
        return copy;
    }
}

public class GameObject : Object
{
    internal static readonly List<GameObject> all = new List<GameObject>();
    internal List<Component> components = new List<Component>();

    public Transform transform { get; private set; }
    public bool activeSelf { get; private set; } = true;
    public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
    public int layer;
    public string tag = "Untagged";

    public GameObject(string name, params Type[] components)
    {
        this.name = name;
        all.Add(this);
        // Only RectTransform is taken from the component types; Unity adds each listed component.
        transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
        transform.gameObject = this;
        this.components.Add(transform);
    }

    /// <summary>
    /// No OnEnable or OnDisable is sent here, unlike Unity.
    /// </summary>
    public void SetActive(bool value)
    {
        activeSelf = value;
        if (value)
            Player.Wake(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        Player.Wake(this);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T[] GetComponentsInChildren<T>(bool includeInactive)
    {
        var found = new List<T>();
        Collect(found, includeInactive);
        return found.ToArray();
    }

    void Collect<T>(List<T> found, bool includeInactive)
    {
        if (!includeInactive && !activeInHierarchy)
            return;
        found.AddRange(components.OfType<T>());
        foreach (var child in transform.children)
            child.gameObject.Collect(found, includeInactive);
    }

    /// <summary>
    /// No OnDestroy is sent to the killed scripts, unlike Unity.
    /// </summary>
    internal void Kill()
    {
        destroyed = true;
        all.Remove(this);
        foreach (var component in components)
            component.destroyed = true;
        foreach (var child in transform.children.ToArray())
            child.gameObject.Kill();
        transform.parent?.children.Remove(transform);
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public override string name { get => gameObject.name; set => gameObject.name = value; }

    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public T[] GetComponentsInChildren<T>(bool includeInactive) => gameObject.GetComponentsInChildren<T>(includeInactive);
    public bool CompareTag(string tag) => gameObject.tag == tag;
}

public class Behaviour : Component { }

public class MonoBehaviour : Behaviour
{
    internal bool awoken, started;

    /// <summary>
    /// Every yield resumes on the next frame whatever is yielded, and routines stop only when their
    /// owner is destroyed; Unity honours waits such as WaitForSeconds and also stops coroutines
    /// when the object is deactivated.
    /// </summary>
    public void StartCoroutine(IEnumerator routine)
    {
        if (routine.MoveNext())
            Player.routines.Add((this, routine));
    }
}

public class WaitForEndOfFrame { }

/// <summary>A position that moves with its parent; no rotation or scale.</summary>
public class Transform : Component
{
    internal List<Transform> children = new List<Transform>();
    Transform parentTransform;
    public Vector3 localPosition;

    public Transform parent => parentTransform;
    public int childCount => children.Count;
    public Transform GetChild(int index) => children[index];

    public Vector3 position
    {
        get => parentTransform is null ? localPosition : parentTransform.position + localPosition;
        set => localPosition = parentTransform is null ? value : value - parentTransform.position;
    }

    public void SetParent(Transform parent, bool worldPositionStays)
    {
        var world = position;
        parentTransform?.children.Remove(this);
        parentTransform = parent;
        parent?.children.Add(this);
        if (worldPositionStays)
            position = world;
    }
}

public class RectTransform : Transform { }

/// <summary>Stand-in only: the player loop, run a frame at a time by the host.</summary>
public static class Player
{
    internal static bool building;
    internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();

    public static void Frame()
    {
        SceneManager.LoadPending();
        var behaviours = Object.FindObjectsOfType<MonoBehaviour>();
        foreach (var b in behaviours)
            if (b != null && b.gameObject.activeInHierarchy && !b.started)
            {
                b.started = true;
                Send(b, "Start");
            }
        foreach (var b in behaviours)
            if (b != null && b.gameObject.activeInHierarchy)
                Send(b, "Update");
        var waiting = routines.ToArray();
        routines.Clear();
        foreach (var (owner, routine) in waiting)
            if (owner != null && routine.MoveNext())
                routines.Add((owner, routine));
        // Physics runs once per frame, after Update and coroutines, with the frame's time; Unity
        // steps it on a fixed timestep before Update.
        Physics2D.Step(Time.deltaTime);
        Input.wasDown = Input.pointerDown;
    }

    /// <summary>Empties the world, as a new start of the player does.</summary>
    public static void Reset()
    {
        foreach (var g in GameObject.all.ToArray())
            g.Kill();
        routines.Clear();
        SceneManager.pending = -1;
        Time.timeScale = 1f;
        Input.pointerDown = Input.wasDown = false;
        Application.hasQuit = false;
    }

    /// <summary>Awake for the active components not yet awake, unless a scene is being built.</summary>
    internal static void Wake(GameObject root)
    {
        if (building)
            return;
        foreach (var b in root.GetComponentsInChildren<MonoBehaviour>(false))
            if (b != null && !b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
    }

    internal static void Send(MonoBehaviour target, string message, params object[] args) =>
        target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);
}

public static class Time
{
    public static float timeScale = 1f;
    /// <summary>
    /// Every frame lasts exactly 1/30 s; Unity measures real frame time.
    /// </summary>
    public static float unscaledDeltaTime => 1f / 30f;
    public static float deltaTime => unscaledDeltaTime * timeScale;
}

public static class Application
{
    public static int targetFrameRate;
    /// <summary>Stand-in only: set by Quit; the host's loop ends on it.</summary>
    public static bool hasQuit { get; internal set; }

    public static void Quit() => hasQuit = true;
}

public static class Screen
{
    public static int width => 720;
    public static int height => 1280;
    public static float dpi => 320f;
    public static int sleepTimeout;
}

public static class SleepTimeout
{
    public const int NeverSleep = -1;
}

/// <summary>The pointer, set by the host.</summary>
public static class Input
{
    public static Vector3 mousePosition;
    public static bool pointerDown;
    internal static bool wasDown;

    /// <summary>
    /// The button number is ignored: any button reads as the one pointer.
    /// </summary>
    public static bool GetMouseButton(int button) => pointerDown;
    public static bool GetMouseButtonUp(int button) => wasDown && !pointerDown;
}

/// <summary>Kept in a file, one key=value a line, so that progress outlives a run.</summary>
public static class PlayerPrefs
{
    /// <summary>
    /// Each Set rewrites the file at once and each Get reads it again; Unity keeps prefs in memory
    /// and writes them on Save or quit.
    /// </summary>
    public static string path = Path.Combine(AppContext.BaseDirectory, "playerprefs.txt");

    static Dictionary<string, string> Read() => File.Exists(path)
        ? File.ReadAllLines(path).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
        : new Dictionary<string, string>();

    static void Write(string key, IFormattable value)
    {
        var values = Read();
        values[key] = value.ToString(null, CultureInfo.InvariantCulture);
        File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
    }

    public static int GetInt(string key, int defaultValue) => Read().TryGetValue(key, out var v) ? int.Parse(v) : defaultValue;
    public static float GetFloat(string key, float defaultValue) => Read().TryGetValue(key, out var v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
    public static void SetInt(string key, int value) => Write(key, value);
    public static void SetFloat(string key, float value) => Write(key, value);
}

public class Camera : Behaviour
{
    public bool orthographic;
    public float orthographicSize = 5f;

    /// <summary>
    /// The first active camera, with no check of the MainCamera tag that Unity uses.
    /// </summary>
    public static Camera main => FindObjectOfType<Camera>();

    public Vector3 ViewportToWorldPoint(Vector3 point)
    {
        float height = orthographicSize * 2f, width = height * Screen.width / Screen.height;
        return new Vector3(transform.position.x + (point.x - 0.5f) * width, transform.position.y + (point.y - 0.5f) * height, point.z);
    }

    public Vector3 ScreenToWorldPoint(Vector3 point) =>
        ViewportToWorldPoint(new Vector3(point.x / Screen.width, point.y / Screen.height, point.z));
}

public class Animator : Behaviour
{
    public float speed = 1f;
    /// <summary>Stand-in only: the triggers set, in order.</summary>
    public readonly List<string> triggers = new List<string>();

    public void SetTrigger(string name) => triggers.Add(name);
}

public class SpriteRenderer : Component
{
    public Color color = new Color(1f, 1f, 1f, 1f);
}

public class ParticleSystem : Component
{
    public float time;

    public void Simulate(float t, bool withChildren, bool restart) => time = restart ? t : time + t;
}

public class AudioClip : Object { }

/// <summary>The sound device: it writes the name of each clip it plays.</summary>
public class AudioSource : Behaviour
{
    public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip.name);
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public bool isKinematic;
    public bool simulated = true;
}

public class Collider2D : Behaviour
{
    public Vector2 offset;
    public bool isTrigger;
    public Rigidbody2D attachedRigidbody => GetComponent<Rigidbody2D>();
}

public class BoxCollider2D : Collider2D
{
    public Vector2 size = new Vector2(1f, 1f);
    internal Vector2 min => (Vector2)transform.position + offset - size / 2f;
    internal Vector2 max => (Vector2)transform.position + offset + size / 2f;
}

public struct RaycastHit2D
{
    public Collider2D collider;
}

public static class Physics2D
{
    const float EPSILON = 0.0001f;
    public static Vector2 gravity = new Vector2(0f, -9.81f);

    /// <summary>Only a zero direction is cast: it finds the collider that holds the point.</summary>
    public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) => new RaycastHit2D
    {
        collider = Object.FindObjectsOfType<BoxCollider2D>().FirstOrDefault(b => (layerMask & 1 << b.gameObject.layer) != 0
            && (b.attachedRigidbody is null || b.attachedRigidbody.simulated)
            && b.min.x <= origin.x && origin.x <= b.max.x && b.min.y <= origin.y && origin.y <= b.max.y)
    };

    static bool OverlapX(BoxCollider2D a, BoxCollider2D b) => a.min.x < b.max.x - EPSILON && a.max.x > b.min.x + EPSILON;

    static bool Overlap(BoxCollider2D a, BoxCollider2D b, float shiftY) =>
        OverlapX(a, b) && a.min.y + shiftY < b.max.y && a.max.y + shiftY > b.min.y;

    /// <summary>Falling bodies move down and stop on the first solid box below them; triggers are told who enters.</summary>
    internal static void Step(float dt)
    {
        var boxes = Object.FindObjectsOfType<BoxCollider2D>();
        foreach (var body in Object.FindObjectsOfType<Rigidbody2D>())
        {
            if (!body.simulated || body.isKinematic)
                continue;
            var own = body.gameObject.components.OfType<BoxCollider2D>().ToArray();
            body.velocity = body.velocity + gravity * dt;
            var position = body.transform.position;
            float y = position.y + body.velocity.y * dt;
            foreach (var box in own)
                foreach (var other in boxes)
                {
                    // The height at which this box would rest on top of the other.
                    float rest = other.max.y - box.offset.y + box.size.y / 2f;
                    if (!other.isTrigger && other.gameObject != body.gameObject && (other.attachedRigidbody is null || other.attachedRigidbody.simulated)
                        && OverlapX(box, other) && other.max.y <= box.min.y + EPSILON && rest > y)
                    {
                        y = rest;
                        body.velocity = Vector2.zero;
                    }
                }
            body.transform.position = new Vector3(position.x, y, position.z);
            foreach (var trigger in boxes.Where(b => b.isTrigger))
                if (own.Any(box => Overlap(box, trigger, 0f) && !Overlap(box, trigger, position.y - y)))
                    foreach (var script in body.gameObject.components.OfType<MonoBehaviour>().ToArray())
                        Player.Send(script, "OnTriggerEnter2D", trigger);
        }
    }
}

public struct LayerMask
{
    static readonly List<string> names = new List<string>();

    /// <summary>
    /// An unknown name gets a new layer from 8 upward; Unity returns -1 for a layer that is not
    /// defined.
    /// </summary>
    public static int NameToLayer(string name)
    {
        if (name == "Default")
            return 0;
        if (!names.Contains(name))
            names.Add(name);
        return 8 + names.IndexOf(name);
    }
}

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y) { this.x = x; this.y = y; }

    public static Vector2 zero => new Vector2(0f, 0f);
    public float magnitude => (float)Math.Sqrt(x * x + y * y);

    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z = 0f) { this.x = x; this.y = y; this.z = z; }

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
}

public struct Color
{
    public float r, g, b, a;

    public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
}

public static class Mathf
{
    public static int Max(int a, int b) => Math.Max(a, b);
    public static float Max(float a, float b) => Math.Max(a, b);
    public static int Min(int a, int b) => Math.Min(a, b);
    public static int Clamp(int value, int min, int max) => Math.Clamp(value, min, max);
    public static int RoundToInt(float f) => (int)Math.Round(f);
}

public static class Random
{
    static readonly System.Random random = new System.Random();

    public static int Range(int min, int max) => random.Next(min, max);
}

public enum TouchPhase { }

public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
