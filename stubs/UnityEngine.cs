// A stand-in for the Unity engine, with only what the game's scripts and the player call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Player")]

namespace UnityEngine;

public class Object
{
    public virtual string name { get; set; }

    public static void DestroyImmediate(Object obj)
    {
        // Only a GameObject can be destroyed here, as a Component fails the cast; Unity also
        // destroys single components.
        Transform transform = ((GameObject)obj).transform;
        transform.parent?.children.Remove(transform);
        SceneManager.GetActiveScene().roots.Remove(transform.gameObject);
    }
}

public class GameObject : Object
{
    internal List<Component> components = new List<Component>();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        SceneManager.GetActiveScene().roots.Add(this);
    }

    public Transform transform { get; }

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public void SendMessage(string methodName, object value = null)
    {
        foreach (Component component in components.ToArray())
        {
            MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            // A component without the method is skipped silently, while Unity's SendMessage logs
            // an error by default when nothing receives it.
            method?.Invoke(component, value == null ? null : new[] { value });
        }
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public override string name { get => gameObject.name; set => gameObject.name = value; }

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    public T[] GetComponentsInChildren<T>() =>
        gameObject.components.OfType<T>().Concat(transform.children.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();
}

public class MonoBehaviour : Component
{
}

public class Transform : Component
{
    public Vector3 position;
    public Vector3 forward = new Vector3(0f, 0f, 1f);
    public Vector3 up = new Vector3(0f, 1f, 0f);
    internal Transform parent;
    internal List<Transform> children = new List<Transform>();

    public Vector3 right => Vector3.Cross(up, forward);

    public void SetParent(Transform parent)
    {
        SceneManager.GetActiveScene().roots.Remove(gameObject);
        this.parent = parent;
        parent.children.Add(this);
    }
}

public class Terrain : Component
{
    public int groupingID;
}

public class Collision
{
    public GameObject gameObject;
}

public class HeaderAttribute : Attribute
{
    public HeaderAttribute(string header)
    {
    }
}

public struct LayerMask
{
    public int value;

    public static implicit operator int(LayerMask mask) => mask.value;
}

public enum ForceMode { Force }

public enum KeyCode { UpArrow, DownArrow, LeftArrow, RightArrow }

public static class Input
{
    internal static HashSet<string> held = new HashSet<string>();

    public static bool GetKey(string name) => held.Contains(name);

    public static bool GetKey(KeyCode key) => GetKey(key.ToString().Replace("Arrow", "").ToLower());
}

public static class Time
{
    /// <summary>
    /// Fixed at one step, while Unity measures deltaTime each frame.
    /// </summary>
    public static float deltaTime = 0.02f;
    public static float fixedDeltaTime = 0.02f;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Application
{
    public static event Action quitting;

    /// <summary>
    /// Only raises quitting and the process keeps running, while a built Unity player exits.
    /// </summary>
    public static void Quit() => quitting?.Invoke();
}
