// Stand-in for the Unity engine: only what src/ and example/Play.cs call. No physics, drawing or sound.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public static GameObject Instantiate(GameObject original, Transform parent)
    {
        var copy = new GameObject(original.tag) { transform = { position = original.transform.position, parent = parent } };
        foreach (var part in original.parts) copy.Add((Component)part.MemberwiseClone());
        foreach (var child in original.transform.children) Instantiate(child.gameObject, copy.transform);
        return copy;
    }
    /// <summary>
    /// Destroy only queues the object, and Frame then merely unparents it; unlike Unity, which
    /// removes it after the frame, the object lives on, and a root stays in Scene.roots.
    /// </summary>
    public static void Destroy(GameObject gone) => Scene.doomed.Add(gone);
}

public class GameObject : Object
{
    public string tag;
    public Transform transform = new();
    public bool activeSelf = true;
    internal List<Component> parts = new();
    public GameObject(string tag) { this.tag = tag; transform.gameObject = this; }
    public Component AddComponent(Type kind) => Add((Component)Activator.CreateInstance(kind));
    internal Component Add(Component part) { part.gameObject = this; parts.Add(part); return part; }
    public T GetComponent<T>() => parts.OfType<T>().FirstOrDefault();
    /// <summary>
    /// Only sets the flag: unlike Unity, an inactive object's scripts still get Update here.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;
    public void SendMessage(string name, object value) { foreach (var script in parts.OfType<MonoBehaviour>()) script.Call(name, value); }
}

public static class Scene
{
    public static List<GameObject> roots = new();
    internal static List<GameObject> doomed = new();
    public static IEnumerable<GameObject> All() => roots.SelectMany(Tree);
    static IEnumerable<GameObject> Tree(GameObject g) => g.transform.children.SelectMany(t => Tree(t.gameObject)).Prepend(g);
    static List<MonoBehaviour> Scripts() => All().SelectMany(g => g.parts).OfType<MonoBehaviour>().ToList();
    public static void Start() { foreach (var script in Scripts().Where(s => !s.started)) { script.started = true; script.Call("Start"); } }
    public static void Frame()
    {
        foreach (var script in Scripts()) script.Call("Update");
        foreach (var gone in doomed) gone.transform.parent = null;
        doomed.Clear();
        Start();
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
    internal bool started;
    internal void Call(string name, params object[] args)
    {
        // Only non-public methods are found, so a public Update or Start is never called here,
        // unlike Unity.
        try { GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, args); }
        catch (TargetInvocationException e) { Debug.Log(e.InnerException.Message); }
    }
}

public class Transform : Component
{
    Transform up;
    internal List<Transform> children = new();
    public Vector3 position;
    public Transform parent { get => up; set { up?.children.Remove(this); up = value; up?.children.Add(this); } }
    public int childCount => children.Count;
    public Transform GetChild(int index) => children[index];
    public void Translate(float x, float y, float z) => position = new(position.x + x, position.y + y, position.z + z);
}

public record struct Vector2(float x, float y);
public record struct Vector3(float x, float y, float z);
public record struct Color(float r, float g, float b, float a);
public record struct ContactPoint2D(Vector2 normal);
public record Collision2D(GameObject gameObject, ContactPoint2D[] contacts);
public class Collider2D : Component { public bool enabled = true; }
public class BoxCollider2D : Collider2D { }
public class CapsuleCollider2D : Collider2D { }
public class SpriteRenderer : Component { public Color color = new(1, 1, 1, 1); public bool flipX; }
public class AudioSource : Component { public int plays; public static int played; public void Play() { plays++; played++; } }
public class Animator : Component
{
    public Dictionary<string, bool> bools = new();
    public List<string> triggers = new();
    public void SetBool(string name, bool value) => bools[name] = value;
    public void SetTrigger(string name) => triggers.Add(name);
}
public class SerializeField : Attribute { }
public enum KeyCode { LeftArrow, RightArrow }
public static class Input { public static HashSet<KeyCode> held = new(); public static bool GetKey(KeyCode key) => held.Contains(key); }
public static class Time { public static float deltaTime; }
public static class Random { public static int Range(int min, int max) => System.Random.Shared.Next(min, max); }
public static class Debug { public static void Log(object message) => Console.WriteLine(message); }
