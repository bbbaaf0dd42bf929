// Stand-in for Unity's engine (UnityEngine): the members the game's scripts call, plus Engine, the frame
// loop that the host runs as the player. Nothing is drawn; sounds print a line.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static Vector2 up => new Vector2(0, 1);
    public static Vector2 operator *(Vector2 v, float f) => new Vector2(v.x * f, v.y * f);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
}

/// <summary>
/// Unlike Unity's Object, this one does not overload ==, so a destroyed object never compares equal
/// to null.
/// </summary>
public class Object
{
    public string name;
    internal bool destroyed;

    // A copied field that points into the original points at its copy.
    public static GameObject Instantiate(GameObject original)
    {
        var copies = new Dictionary<Object, Object>();
        var copy = Copy(original, copies);
        copy.transform.parent = null;
        foreach (var component in copies.Values.OfType<Component>())
            for (var type = component.GetType(); type != typeof(Object); type = type.BaseType)
                foreach (var field in type.GetFields(Engine.Members | BindingFlags.DeclaredOnly))
                    if (field.GetValue(component) is Object value && copies.TryGetValue(value, out var valueCopy))
                        field.SetValue(component, valueCopy);
        return copy;
    }

    static GameObject Copy(GameObject original, Dictionary<Object, Object> copies)
    {
        // The copy keeps the original's name, while Unity's Instantiate appends (Clone) to it.
        var copy = (GameObject)original.MemberwiseClone();
        copies[original] = copy;
        copy.components = original.components.Select(c => (Component)(copies[c] = (Object)c.MemberwiseClone())).ToList();
        Engine.Objects.Add(copy);
        foreach (var child in Engine.Objects.Where(o => o.transform.parent == original.transform).ToList())
            Copy(child, copies);
        return copy;
    }

    // At the end of the frame, with its children.
    public static void Destroy(Object obj) => obj.destroyed = true;
}

public class GameObject : Object
{
    internal List<Component> components = new();
    bool active = true;

    public GameObject(string name)
    {
        this.name = name;
        AddComponent<Transform>();
        Engine.Objects.Add(this);
    }

    public Transform transform => GetComponent<Transform>();
    public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
    public void SetActive(bool value) => active = value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    // A RectTransform takes the Transform's place.
    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        if (component is Transform) components.RemoveAll(c => c is Transform);
        components.Add(component);
        return component;
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Behaviour : Component { }

public class MonoBehaviour : Behaviour
{
    public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

    public void InvokeRepeating(string methodName, float time, float repeatRate) =>
        Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, time = Time.time + time, repeatRate = repeatRate });
}

public class Transform : Component
{
    /// <summary>
    /// A plain field: assigning parent keeps the local position, while Unity's parent setter keeps
    /// the world position.
    /// </summary>
    public Transform parent;
    public Vector3 localPosition;
    public Vector3 localScale = new Vector3(1, 1, 1);

    // No rotation here.
    public Vector3 position
    {
        get
        {
            var p = localPosition;
            for (var t = parent; t != null; t = t.parent)
                p = new Vector3(t.localPosition.x + p.x * t.localScale.x, t.localPosition.y + p.y * t.localScale.y, t.localPosition.z + p.z * t.localScale.z);
            return p;
        }
    }

    // The game moves a root object only.
    public void Translate(Vector3 translation) =>
        localPosition = new Vector3(localPosition.x + translation.x, localPosition.y + translation.y, localPosition.z + translation.z);

    // The game passes worldPositionStays false.
    public void SetParent(Transform parent, bool worldPositionStays) => this.parent = parent;
}

public class RectTransform : Transform
{
    public Vector2 anchoredPosition
    {
        get => localPosition;
        set => localPosition = new Vector3(value.x, value.y, localPosition.z);
    }
}

public class Camera : Behaviour
{
    /// <summary>
    /// The first active object with a Camera, in creation order; Unity instead returns the first
    /// enabled camera tagged MainCamera.
    /// </summary>
    public static Camera main => Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
}

public static class Time
{
    public static float deltaTime;
    internal static float time;
}

public static class Random
{
    static readonly System.Random random = new();
    public static int Range(int min, int max) => random.Next(min, max);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Application
{
    public static string productName = "";
    public static void OpenURL(string url) => Console.WriteLine($"open {url} (there is no browser here)");
}

public static class PlayerPrefs
{
    /// <summary>
    /// Held in memory only and lost when the process ends, while Unity saves player prefs to disk.
    /// </summary>
    static readonly Dictionary<string, object> values = new();
    static T Get<T>(string key, T defaultValue) => values.TryGetValue(key, out var value) && value is T t ? t : defaultValue;
    public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
    public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
    public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
    public static void SetInt(string key, int value) => values[key] = value;
    public static void SetFloat(string key, float value) => values[key] = value;
    public static void SetString(string key, string value) => values[key] = value;
}

// A placeholder: no sound files here.
public class AudioClip : Object { }

public class AudioSource : Behaviour
{
    public float time;
    public void Play() => Console.WriteLine($"{gameObject.name} plays from {time} s");
    public void Stop() => Console.WriteLine($"{gameObject.name} stops");
    public void PlayOneShot(AudioClip clip, float volumeScale) => Console.WriteLine($"{gameObject.name} plays {clip.name} once");
}

// No animation here.
public class Animator : Behaviour
{
    public void SetTrigger(string name) { }
}

public class CanvasGroup : Behaviour
{
    public bool blocksRaycasts = true;
}

public static class Engine
{
    internal class Invocation { public MonoBehaviour target; public string method; public float time, repeatRate; }

    internal const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    public static readonly List<GameObject> Objects = new();
    internal static readonly List<Invocation> invokes = new();
    static readonly HashSet<MonoBehaviour> started = new();

    public static void RunFrame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        var behaviours = Objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        foreach (var b in behaviours)
            if (b.gameObject.activeInHierarchy && started.Add(b)) Call(b, "Start");
        foreach (var b in behaviours)
            if (b.gameObject.activeInHierarchy) Call(b, "Update");
        foreach (var i in invokes.ToList())
        {
            if (!Objects.Contains(i.target.gameObject)) invokes.Remove(i);
            else if (i.time <= Time.time)
            {
                Call(i.target, i.method);
                if (i.repeatRate > 0) i.time += i.repeatRate; else invokes.Remove(i);
            }
        }
        Objects.RemoveAll(Destroyed);
    }

    /// <summary>
    /// Only whole GameObjects are removed: Destroy on a component sets its flag and nothing reads
    /// it, whereas Unity removes the component.
    /// </summary>
    static bool Destroyed(GameObject o) => o.destroyed || (o.transform.parent != null && Destroyed(o.transform.parent.gameObject));

    static void Call(MonoBehaviour b, string method) =>
        b.GetType().GetMethod(method, Members)?.Invoke(b, null);

    internal static void Clear()
    {
        Objects.Clear();
        invokes.Clear();
        started.Clear();
    }
}
