// A plain stand-in for the Unity engine: only what src/, the example and the tests call. Transforms
// have no rotation or scale.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
    public string name;

    /// <summary>
    /// The rotation argument is ignored here, unlike Unity, which applies it to the copy.
    /// </summary>
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
    {
        Dictionary<Object, Object> copies = new();
        GameObject source = original as GameObject ?? (original as Component).gameObject;
        Engine.Instantiate(source, copies).transform.position = position;
        copies[source].name = source.name + "(Clone)";
        return (T)copies[original];
    }

    /// <summary>
    /// Only GameObjects can be destroyed here; a component throws InvalidCastException, unlike
    /// Unity, which removes just that component.
    /// </summary>
    public static void Destroy(Object obj) => Engine.dead.Add((GameObject)obj);
    public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
    public static T[] FindObjectsOfType<T>() where T : Object => Engine.objects.SelectMany(g => g.components.OfType<T>()).ToArray();
    internal Object Clone() => (Object)MemberwiseClone();
}

public class GameObject : Object
{
    public Transform transform;
    public int layer;
    public string tag = "Untagged";
    internal List<Component> components = new();
    internal bool live = true;

    public GameObject(string name = "New Game Object")
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public bool CompareTag(string tag) => this.tag == tag;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    internal MonoBehaviour[] Behaviours() => components.OfType<MonoBehaviour>().ToArray();

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool awoken, started;

    /// <summary>
    /// Invoke stores a due time and Engine.Frame calls the method once Time.time reaches it, so
    /// Invoke("X", 1) fires on the 50th frame after.
    /// </summary>
    public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
    public static void print(object message) => Console.WriteLine(message);

    public void StartCoroutine(IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            Engine.routines.Add((this, routine));
        }
    }
}

public class Transform : Component
{
    internal Vector3 local;
    internal List<Transform> children = new();
    public Transform parent { get; private set; }
    public Vector3 up => Vector3.up;

    public Vector3 position
    {
        get { return parent == null ? local : parent.position + local; }
        set { local = parent == null ? value : value - parent.position; }
    }

    // Children move with their parent; the world position is kept.
    public void SetParent(Transform p)
    {
        Vector3 world = position;
        parent?.children.Remove(this);
        parent = p;
        p?.children.Add(this);
        position = world;
    }
}

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y) { this.x = x; this.y = y; }

    public static Vector2 zero => new Vector2(0, 0);
    public static Vector2 left => new Vector2(-1, 0);
    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }

    public static Vector3 left => new Vector3(-1, 0);
    public static Vector3 right => new Vector3(1, 0);
    public static Vector3 up => new Vector3(0, 1);
    public static Vector3 down => new Vector3(0, -1);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
}

public struct Quaternion
{
    public static Quaternion identity => new Quaternion();
}

public static class Mathf
{
    public static float Round(float f) => (float)Math.Round(f);

    public static float PingPong(float t, float length)
    {
        t -= (float)Math.Floor(t / (length * 2)) * length * 2;
        return length - Math.Abs(t - length);
    }
}

public static class Random
{
    static System.Random random = new();

    public static int Range(int min, int max) => random.Next(min, max);
    public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
}

public static class Time
{
    /// <summary>
    /// deltaTime is fixed at 0.02 here, unlike Unity, where it varies with each rendered frame.
    /// </summary>
    public const float fixedDeltaTime = 0.02f, deltaTime = fixedDeltaTime;
    public static float time;
}

public enum KeyCode { Space }

public static class Input
{
    /// <summary>
    /// Fire1 is true only on a frame run with tap, unlike Unity, where it follows the mouse button
    /// and other mapped input.
    /// </summary>
    public static bool GetButtonUp(string buttonName) => buttonName == "Fire1" && Engine.tap;
    public static bool GetKeyDown(KeyCode key) => key == KeyCode.Space && Engine.space;
    public static int touchCount => Engine.tap ? 1 : 0;
    /// <summary>
    /// Any index gives a touch with fingerId 0 here, unlike Unity, which throws for an index past
    /// touchCount.
    /// </summary>
    public static Touch GetTouch(int index) => new();
}

public struct Touch
{
    public int fingerId;
}

public static class PlayerPrefs
{
    static Dictionary<string, float> values = new();

    public static void SetInt(string key, int value) => values[key] = value;
    /// <summary>
    /// GetInt reads a value saved by SetFloat, truncated; in Unity the two types are kept apart,
    /// and GetInt on a float key gives 0.
    /// </summary>
    public static int GetInt(string key) => (int)GetFloat(key);
    public static void SetFloat(string key, float value) => values[key] = value;
    public static float GetFloat(string key) => values.GetValueOrDefault(key);
    public static bool HasKey(string key) => values.ContainsKey(key);
    public static void DeleteAll() => values.Clear();
}

public static class Application
{
    /// <summary>
    /// This only sets Engine.quit, which ends the example's input loop, unlike Unity, which closes
    /// the player.
    /// </summary>
    public static void Quit() => Engine.quit = true;
}

public static class LayerMask
{
    static List<string> names = new() { "Default" };

    /// <summary>
    /// An unknown name gets the next free number here, unlike Unity, which returns -1 for a layer
    /// that is not defined.
    /// </summary>
    public static int NameToLayer(string layerName)
    {
        if (!names.Contains(layerName))
        {
            names.Add(layerName);
        }
        return names.IndexOf(layerName);
    }
}

public class AnimationCurve
{
    float timeStart, valueStart, timeEnd, valueEnd;

    public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
    {
        return new AnimationCurve { timeStart = timeStart, valueStart = valueStart, timeEnd = timeEnd, valueEnd = valueEnd };
    }

    // Straight from start to end, and flat before the start and past the end.
    public float Evaluate(float time)
    {
        return valueStart + (valueEnd - valueStart) * Math.Clamp((time - timeStart) / (timeEnd - timeStart), 0, 1);
    }
}

public class Animator : Behaviour
{
    Dictionary<string, object> values;

    public void SetBool(string name, bool value) => (values ??= new())[name] = value;
    public void SetFloat(string name, float value) => (values ??= new())[name] = value;
    public bool GetBool(string name) => values?.GetValueOrDefault(name) is true;
    public float GetFloat(string name) => values?.GetValueOrDefault(name) as float? ?? 0;
}

public class AudioClip : Object
{
}

public class AudioSource : Behaviour
{
    public AudioClip clip;

    /// <summary>
    /// This records the clip's name instead of playing any sound.
    /// </summary>
    public void Play() => Engine.played.Add(clip.name);
}

public struct Bounds
{
    public Vector3 size;
}

public class Mesh : Object
{
    public Vector3[] vertices;
    public int[] triangles;

    /// <summary>
    /// Only the x and y extents are measured; z is always 0 here.
    /// </summary>
    public Bounds bounds => new Bounds { size = new Vector3(vertices.Max(v => v.x) - vertices.Min(v => v.x), vertices.Max(v => v.y) - vertices.Min(v => v.y)) };
}

public class MeshFilter : Component
{
    public Mesh mesh;
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public float gravityScale = 1;

    public void AddForce(Vector2 force) => velocity += force * Time.fixedDeltaTime;
}

// Colliders are axis-aligned boxes centred on their transform.
public abstract class Shape : Behaviour
{
    public bool isTrigger;
    public Vector3 size = new Vector3(1, 1, 1);
}

public abstract class Collider2D : Shape
{
}

public class BoxCollider2D : Collider2D
{
}

public abstract class Collider : Shape
{
}

public class BoxCollider : Collider
{
}

public class Collision2D
{
    public Collider2D collider;
    public GameObject gameObject => collider.gameObject;
}
