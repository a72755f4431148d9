// A plain stand-in for the Unity engine, not the engine: only the members that the scripts in src/,
// the example and the tests call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

/// <summary>
/// The host's loop: plays frames, 60 a second, calling Start and Update on each live
/// MonoBehaviour and resuming the coroutines whose wait is over.
/// </summary>
public static class Engine
{
    internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
    private static readonly List<Routine> routines = new List<Routine>();
    private static int frame;

    public static float time
    {
        get { return frame / 60f; }
    }

    public static void Play(float seconds)
    {
        for (var frames = (int)System.Math.Round(seconds * 60f); frames > 0; frames--)
        {
            frame++;
            foreach (var behaviour in behaviours.Where(b => !b.gameObject.destroyed).ToList())
            {
                if (!behaviour.started) behaviour.Call("Start");
                behaviour.started = true;
                behaviour.Call("Update");
            }
            // The margin keeps float rounding from putting a wait off by a frame.
            Resume(routine => !routine.endOfFrame && time + 0.0001f >= routine.resumeAt);
            Resume(routine => routine.endOfFrame);
        }
    }

    // Starts a scene anew: no objects, time 0.
    public static void Reset()
    {
        behaviours.Clear();
        routines.Clear();
        frame = 0;
    }

    // Runs the routine up to its next yield and keeps it until what it yielded is over.
    internal static void Run(MonoBehaviour owner, IEnumerator body)
    {
        if (!body.MoveNext()) return;
        var wait = body.Current as WaitForSeconds;
        routines.Add(new Routine { owner = owner, body = body, endOfFrame = body.Current is WaitForEndOfFrame, resumeAt = time + (wait == null ? 0f : wait.seconds) });
    }

    private static void Resume(System.Func<Routine, bool> due)
    {
        foreach (var routine in routines.Where(due).ToList())
        {
            routines.Remove(routine);
            if (!routine.owner.gameObject.destroyed) Run(routine.owner, routine.body);
        }
    }

    private class Routine
    {
        public MonoBehaviour owner;
        public IEnumerator body;
        public bool endOfFrame;
        public float resumeAt;
    }
}

/// <summary>
/// Base of the scene's objects. Destroy ends a GameObject's updates, coroutines and invokes.
/// </summary>
public class Object
{
    internal bool destroyed;

    public static void Destroy(Object obj)
    {
        obj.destroyed = true;
    }
}

/// <summary>
/// An object of the scene that holds components.
/// </summary>
public class GameObject : Object
{
    internal readonly List<Component> components = new List<Component>();

    // A MonoBehaviour gets its Awake at once.
    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T();
        component.gameObject = this;
        components.Add(component);
        var behaviour = component as MonoBehaviour;
        if (behaviour != null)
        {
            Engine.behaviours.Add(behaviour);
            behaviour.Call("Awake");
        }
        return component;
    }
}

/// <summary>
/// A part of a GameObject.
/// </summary>
public class Component : Object
{
    public GameObject gameObject { get; internal set; }

    public T GetComponent<T>() where T : Component
    {
        return gameObject.components.OfType<T>().FirstOrDefault();
    }
}

/// <summary>
/// A script: the engine calls its messages by name and runs its coroutines and invokes.
/// </summary>
public class MonoBehaviour : Component
{
    internal bool started;

    public void StartCoroutine(IEnumerator routine)
    {
        Engine.Run(this, routine);
    }

    public void InvokeRepeating(string methodName, float time, float repeatRate)
    {
        StartCoroutine(InvokeRepeatingC(methodName, time, repeatRate));
    }

    private IEnumerator InvokeRepeatingC(string methodName, float time, float repeatRate)
    {
        yield return new WaitForSeconds(time);
        while (true)
        {
            Call(methodName);
            yield return new WaitForSeconds(repeatRate);
        }
    }

    internal void Call(string methodName)
    {
        GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
    }
}

/// <summary>
/// Resumes a coroutine on the first frame at least seconds later.
/// </summary>
public class WaitForSeconds
{
    internal readonly float seconds;

    public WaitForSeconds(float seconds)
    {
        this.seconds = seconds;
    }
}

/// <summary>
/// Resumes a coroutine at the end of the frame.
/// </summary>
public class WaitForEndOfFrame
{
}

/// <summary>
/// An RGBA color.
/// </summary>
public struct Color
{
    public float r, g, b, a;

    public Color(float r, float g, float b, float a)
    {
        this.r = r;
        this.g = g;
        this.b = b;
        this.a = a;
    }

    public static Color Lerp(Color a, Color b, float t)
    {
        t = System.Math.Clamp(t, 0f, 1f);
        return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
    }
}

/// <summary>
/// A 2D vector.
/// </summary>
public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }
}

/// <summary>
/// Math functions.
/// </summary>
public static class Mathf
{
    public static float Abs(float f)
    {
        return System.Math.Abs(f);
    }
}

/// <summary>
/// Random numbers.
/// </summary>
public static class Random
{
    private static readonly System.Random random = new System.Random();

    // max is exclusive.
    public static int Range(int min, int max)
    {
        return random.Next(min, max);
    }
}

/// <summary>
/// Logs to standard output.
/// </summary>
public static class Debug
{
    public static void Log(object message)
    {
        System.Console.WriteLine(message);
    }
}
