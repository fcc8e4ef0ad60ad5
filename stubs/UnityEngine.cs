// A stand-in for the Unity engine, which does not run here: only what the game's scripts and play/ call,
// and a plain frame loop (Engine) that does the host's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 right => new Vector3(1, 0, 0);
    public static Vector3 up => new Vector3(0, 1, 0);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
    public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
}

public class Object
{
    public virtual string name { get; set; }

    /// <summary>
    /// Only a GameObject can be destroyed here: a component fails the cast and throws, where Unity
    /// would remove just that component.
    /// </summary>
    public static void Destroy(Object obj) => Engine.doomed.Add((GameObject)obj);

    public static T FindObjectOfType<T>() where T : Component => Engine.Active<T>().FirstOrDefault();
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public bool activeSelf = true;
    public readonly Transform transform;
    internal List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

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
    public override string name { get => gameObject.name; set => gameObject.name = value; }
    public bool CompareTag(string tag) => gameObject.tag == tag;
    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

    public T GetComponentInChildren<T>() where T : Component =>
        GetComponent<T>() ?? transform.children.Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
}

public class Transform : Component, IEnumerable
{
    Vector3 localPosition;
    Transform parent;
    internal List<Transform> children = new();

    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + localPosition;
        set => localPosition = parent == null ? value : value - parent.position;
    }

    public void SetParent(Transform newParent)
    {
        Vector3 world = position;
        parent?.children.Remove(this);
        parent = newParent;
        newParent?.children.Add(this);
        position = world;
    }

    public void Translate(Vector3 translation) => position += translation;
    public IEnumerator GetEnumerator() => children.GetEnumerator();
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class Camera : Behaviour
{
    /// <summary>
    /// This returns the first active camera, whatever its tag, where Unity looks for one tagged
    /// MainCamera.
    /// </summary>
    public static Camera main => FindObjectOfType<Camera>();
}

public class Collider2D : Behaviour
{
    public float size = 1;

    internal bool Overlaps(Collider2D other)
    {
        Vector3 gap = transform.position - other.transform.position;
        float reach = (size + other.size) / 2;
        return Math.Abs(gap.x) < reach && Math.Abs(gap.y) < reach;
    }
}

public class Sprite : Object
{
}

public class SpriteRenderer : Component
{
    public Sprite sprite;
}

public class WaitForSeconds
{
    internal float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class MonoBehaviour : Behaviour
{
    internal bool started;
    List<(IEnumerator routine, int dueFrame)> routines = new();

    public void StartCoroutine(IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            // Every yield must be a WaitForSeconds, and its time is rounded to whole frames. Unity
            // also accepts null and other yield instructions, which fail here.
            float seconds = ((WaitForSeconds)routine.Current).seconds;
            routines.Add((routine, Time.frameCount + (int)Math.Round(seconds / Time.deltaTime)));
        }
    }

    internal void RunCoroutines()
    {
        foreach (var due in routines.Where(r => r.dueFrame <= Time.frameCount).ToList())
        {
            routines.Remove(due);
            StartCoroutine(due.routine);
        }
    }
}

public static class Time
{
    public static int frameCount;
    /// <summary>
    /// deltaTime is fixed here, so time advances 0.02 per frame, while in Unity it varies from
    /// frame to frame.
    /// </summary>
    public static readonly float deltaTime = 0.02f;
    public static float time => frameCount * deltaTime;
}

public static class Input
{
    public static Dictionary<string, float> axes = new();
    /// <summary>
    /// An axis that was never set reads 0, with no smoothing, where Unity throws for an undefined
    /// axis name.
    /// </summary>
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
}

public static class Random
{
    static System.Random random = new();
    public static int Range(int min, int max) => random.Next(min, max);
}

// Not Unity's API: the host's scene and its frame loop.
public static class Engine
{
    public static List<GameObject> objects = new();
    internal static List<GameObject> doomed = new();
    static HashSet<(Collider2D, Collider2D)> touching = new();

    public static void RunFrame()
    {
        List<MonoBehaviour> fresh = Live<MonoBehaviour>().Where(s => !s.started).ToList();
        fresh.ForEach(s => Send(s, "Awake"));
        foreach (MonoBehaviour script in fresh)
        {
            script.started = true;
            Send(script, "Start");
        }
        Live<MonoBehaviour>().ForEach(s => Send(s, "FixedUpdate"));
        SendTriggers();
        Live<MonoBehaviour>().ForEach(s => Send(s, "Update"));
        Live<MonoBehaviour>().ForEach(s => s.RunCoroutines());
        Live<MonoBehaviour>().ForEach(s => Send(s, "LateUpdate"));
        doomed.ForEach(g => g.transform.SetParent(null));
        doomed.ForEach(Remove);
        doomed.Clear();
        Time.frameCount++;
    }

    internal static IEnumerable<T> Active<T>() => objects.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<T>();

    static List<T> Live<T>() where T : Behaviour => Active<T>().Where(b => b.enabled).ToList();

    static void Send(MonoBehaviour script, string message, params object[] args) =>
        script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(script, args);

    /// <summary>
    /// Any two overlapping enabled colliders raise OnTriggerEnter2D, with no need for isTrigger or
    /// a Rigidbody2D as Unity requires.
    /// </summary>
    static void SendTriggers()
    {
        List<Collider2D> colliders = Live<Collider2D>();
        HashSet<(Collider2D, Collider2D)> now = new();
        for (int i = 0; i < colliders.Count; i++)
        {
            for (int j = i + 1; j < colliders.Count; j++)
            {
                if (colliders[i].Overlaps(colliders[j])) now.Add((colliders[i], colliders[j]));
            }
        }
        foreach (var (a, b) in now.Except(touching))
        {
            SendTrigger(a, b);
            SendTrigger(b, a);
        }
        touching = now;
    }

    static void SendTrigger(Collider2D self, Collider2D other)
    {
        foreach (MonoBehaviour script in self.gameObject.components.OfType<MonoBehaviour>().Where(s => s.enabled))
        {
            Send(script, "OnTriggerEnter2D", other);
        }
    }

    static void Remove(GameObject gameObject)
    {
        objects.Remove(gameObject);
        foreach (Transform child in gameObject.transform)
        {
            Remove(child.gameObject);
        }
    }
}
