// A plain stand-in for the Unity engine's player loop and 2D physics; the host builds the scenes,
// runs frames with this class and sets their input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
    public static Action<string> build;
    public static string scene, pending;
    public static bool tap, space, overUI, quit;
    public static List<string> played = new();
    internal static List<GameObject> objects = new(), dead = new();
    internal static List<(MonoBehaviour b, string method, float time)> invokes = new();
    internal static List<(MonoBehaviour b, IEnumerator routine)> routines = new();
    static HashSet<(Shape, Shape)> contacts = new();
    static int frames;
    const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    public static void Load(string name)
    {
        objects.Clear();
        invokes.Clear();
        routines.Clear();
        pending = null;
        build(scene = name);
    }

    // A prefab is kept out of the scene: not found, not run, no contacts; Instantiate copies it in.
    public static GameObject Prefab(GameObject g)
    {
        Remove(g);
        return g;
    }

    public static void Run(float seconds)
    {
        // The number of frames is seconds / 0.02 rounded, e.g. Run(1.24f) runs 62 frames.
        for (int i = (int)Math.Round(seconds / Time.fixedDeltaTime); i > 0; i--)
        {
            Frame();
        }
    }

    /// <summary>
    /// Only Awake, Start, Update, invoked methods and enter messages are sent, and Update runs once
    /// per fixed step. Unity also sends FixedUpdate, LateUpdate, OnEnable and the stay and exit
    /// messages.
    /// </summary>
    public static void Frame(bool tap = false, bool space = false, bool overUI = false)
    {
        (Engine.tap, Engine.space, Engine.overUI) = (tap, space, overUI);
        Time.time = ++frames * Time.fixedDeltaTime;
        for (int i = 0; i < objects.Count; i++)
        {
            foreach (MonoBehaviour b in objects[i].Behaviours().Where(b => !b.awoken))
            {
                Awake(b);
            }
        }
        for (int i = 0; i < objects.Count; i++)
        {
            foreach (MonoBehaviour b in objects[i].Behaviours().Where(b => !b.started && b.enabled))
            {
                b.started = true;
                Call(b, "Start");
            }
        }
        foreach (GameObject g in objects.ToArray())
        {
            foreach (MonoBehaviour b in g.Behaviours().Where(b => g.live && b.started && b.enabled))
            {
                Call(b, "Update");
            }
        }
        foreach (var due in invokes.Where(v => v.time <= Time.time).ToArray())
        {
            invokes.Remove(due);
            if (due.b.gameObject.live)
            {
                Call(due.b, due.method);
            }
        }
        // Yielded values are ignored, so every step of a coroutine waits exactly one frame. In
        // Unity, a WaitForSeconds yield waits that many seconds.
        routines.RemoveAll(r => !r.b.gameObject.live || !r.routine.MoveNext());
        Physics();
        // Destroyed objects leave only after Update, invokes, coroutines and physics have all run
        // in this frame.
        dead.ForEach(Remove);
        dead.Clear();
        if (pending != null)
        {
            Load(pending);
        }
    }

    // Copies the object with its children and components; references inside it point at the copy.
    internal static GameObject Instantiate(GameObject source, Dictionary<Object, Object> copies)
    {
        GameObject copy = Copy(source, null, copies);
        foreach (Component c in copies.Values.OfType<Component>())
        {
            for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Members | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(c) is Object[] list ? list.Clone() : f.GetValue(c);
                    if (value is Object[] items)
                    {
                        for (int i = 0; i < items.Length; i++)
                        {
                            items[i] = items[i] != null ? copies.GetValueOrDefault(items[i], items[i]) : null;
                        }
                    }
                    f.SetValue(c, value is Object o ? copies.GetValueOrDefault(o, o) : value);
                }
            }
        }
        foreach (MonoBehaviour b in copies.Values.OfType<MonoBehaviour>())
        {
            b.started = false;
            Awake(b);
        }
        return copy;
    }

    static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> copies)
    {
        var copy = new GameObject(source.name) { layer = source.layer, tag = source.tag };
        copy.transform.SetParent(parent);
        copy.transform.local = source.transform.local;
        copies[source] = copy;
        copies[source.transform] = copy.transform;
        foreach (Component c in source.components.Skip(1))
        {
            var clone = (Component)c.Clone();
            clone.gameObject = copy;
            copies[c] = clone;
            copy.components.Add(clone);
        }
        source.transform.children.ForEach(child => Copy(child.gameObject, copy.transform, copies));
        return copy;
    }

    static void Remove(GameObject g)
    {
        g.live = false;
        objects.Remove(g);
        g.transform.children.ForEach(child => Remove(child.gameObject));
    }

    static void Awake(MonoBehaviour b)
    {
        b.awoken = true;
        Call(b, "Awake");
    }

    // Messages go by name, private methods included, as in Unity.
    static void Call(MonoBehaviour b, string method, params object[] args)
    {
        b.GetType().GetMethod(method, Members)?.Invoke(b, args);
    }

    static void Physics()
    {
        Shape[] shapes = Object.FindObjectsOfType<Shape>().Where(s => s.enabled).ToArray();
        foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
        {
            body.velocity += new Vector2(0, -9.81f) * (body.gravityScale * Time.fixedDeltaTime);
            Transform t = body.transform;
            float before = t.position.y;
            t.position += (Vector3)(body.velocity * Time.fixedDeltaTime);
            // A falling body whose own collider comes down onto a solid one stops and stays on it.
            var own = body.GetComponent<Collider2D>();
            foreach (Shape ground in shapes.Where(s => s is Collider2D && s != own && !s.isTrigger))
            {
                // Only landing from above is resolved; bodies pass through solid colliders
                // sideways or from below, unlike Unity's physics.
                if (own != null && own.enabled && body.velocity.y <= 0 && Touch(own, ground) && before - own.size.y / 2 >= Top(ground) - 0.01f)
                {
                    body.velocity.y = 0;
                    t.position = new Vector3(t.position.x, Top(ground) + own.size.y / 2, t.position.z);
                }
            }
        }
        HashSet<(Shape, Shape)> now = new();
        for (int i = 0; i < shapes.Length; i++)
        {
            foreach (Shape b in shapes.Skip(i + 1))
            {
                Shape a = shapes[i];
                // Contacts need no Rigidbody2D on either side, unlike Unity. A pair gets its enter
                // messages only on the first frame it touches.
                if (a.enabled && b.enabled && (a is Collider2D) == (b is Collider2D) && Touch(a, b) && now.Add((a, b)) && !contacts.Contains((a, b)))
                {
                    Enter(a, b);
                    Enter(b, a);
                }
            }
        }
        contacts = now;
    }

    static void Enter(Shape self, Shape other)
    {
        bool trigger = self.isTrigger || other.isTrigger;
        string method = self is Collider2D ? (trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D") : "OnTriggerEnter";
        object arg = self is Collider2D && !trigger ? new Collision2D { collider = (Collider2D)other } : other;
        foreach (MonoBehaviour b in self.gameObject.Behaviours().Where(b => self is Collider2D || trigger))
        {
            Call(b, method, arg);
        }
    }

    static float Top(Shape s)
    {
        return s.transform.position.y + s.size.y / 2;
    }

    // Touching counts as overlapping, so a body resting on the ground stays in contact with it.
    static bool Touch(Shape a, Shape b)
    {
        Vector3 d = a.transform.position - b.transform.position, r = (a.size + b.size) * 0.5f;
        return Math.Abs(d.x) <= r.x + 1e-4f && Math.Abs(d.y) <= r.y + 1e-4f && (a is Collider2D || Math.Abs(d.z) <= r.z + 1e-4f);
    }
}
