// Sustituto sencillo del motor de Unity: solo lo que llaman los scripts y el bucle de fotogramas (Engine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        this.x = x; this.y = y; this.z = z;
    }

    public static Vector3 up => new(0f, 1f, 0f);
    public static Vector3 down => new(0f, -1f, 0f);
    public float this[int i] => i == 0 ? x : i == 1 ? y : z;
    public Vector3 normalized => this * (1f / MathF.Sqrt(x * x + y * y + z * z));
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1f;
    public static Vector3 operator *(Vector3 a, float f) => new(a.x * f, a.y * f, a.z * f);
    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Color
{
    public float r, g, b, a;

    public Color(float r, float g, float b, float a)
    {
        this.r = r; this.g = g; this.b = b; this.a = a;
    }

    public static Color yellow => new(1f, 1f, 0f, 1f);
}

public enum KeyCode { Space, E }

public struct LayerMask
{
    public int value;
    public static implicit operator int(LayerMask mask) => mask.value;
}

public class RequireComponent : Attribute
{
    /// <summary>
    /// Does nothing here. In Unity, adding a component that has this attribute also adds the
    /// required component.
    /// </summary>
    public RequireComponent(Type type)
    {
    }
}

public static class Time
{
    public static float time, deltaTime, fixedDeltaTime = 0.02f;
}

// Ejes y teclas los pone el anfitrión
public static class Input
{
    public static Dictionary<string, float> axes = new();
    public static HashSet<KeyCode> keysDown = new();
    /// <summary>
    /// An axis the host never set reads 0 here, whereas Unity throws for an undefined axis. Values
    /// also come back unsmoothed.
    /// </summary>
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
}

public static class Debug
{
    /// <summary>
    /// Draws nothing, whereas Unity draws the line in the Scene view.
    /// </summary>
    public static void DrawRay(Vector3 start, Vector3 dir, Color color)
    {
    }
}

public static class Application
{
    public static event Action quitting;
    /// <summary>
    /// Only raises quitting, and the program keeps running; a Unity player would close.
    /// </summary>
    public static void Quit() => quitting?.Invoke();
}

public static class Physics
{
    public static Vector3 gravity = new(0f, -9.81f, 0f);

    public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) =>
        Engine.Active<Collider>().Any(c => (layerMask & 1 << c.gameObject.layer) != 0 && c.Hit(origin, direction, maxDistance));
}

public class GameObject
{
    public string name, tag;
    public int layer;
    public bool activeSelf = true;
    public Transform transform = new();
    internal List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        Engine.objects.Add(this);
    }

    /// <summary>
    /// Only flips the flag, with no OnEnable or OnDisable. The engine also checks only each
    /// object's own flag, not its parents' as Unity does.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;
    public bool CompareTag(string tag) => this.tag == tag;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }
}

public class Transform
{
    public Transform parent;
    public Vector3 localPosition, eulerAngles;

    // Un hijo está donde su padre más su posición local
    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + localPosition;
        set => localPosition = parent == null ? value : value - parent.position;
    }

    // Los scripts solo giran en y
    public Vector3 TransformDirection(Vector3 d)
    {
        float r = eulerAngles.y * MathF.PI / 180f, cos = MathF.Cos(r), sin = MathF.Sin(r);
        return new Vector3(d.x * cos + d.z * sin, d.y, d.z * cos - d.x * sin);
    }
}

public class Component
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string name => gameObject.name;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
    public bool enabled = true;
    internal bool started;

    // Unity llama por su nombre a los métodos, aunque sean privados
    internal object Send(string method, params object[] args) =>
        GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);

    public void StartCoroutine(string methodName) => Engine.Resume((IEnumerator)Send(methodName));
}

public class WaitForSeconds(float seconds)
{
    internal float seconds = seconds;
}

// Una caja alrededor de la posición de su objeto
public class Collider : Component
{
    public bool isTrigger;
    public Vector3 size = new(1f, 1f, 1f);

    internal bool Overlaps(Collider other)
    {
        for (int i = 0; i < 3; i++)
            if (MathF.Abs(transform.position[i] - other.transform.position[i]) >= (size[i] + other.size[i]) / 2f)
                return false;
        return true;
    }

    internal bool Hit(Vector3 origin, Vector3 direction, float maxDistance)
    {
        float near = 0f, far = maxDistance;
        for (int i = 0; i < 3; i++)
        {
            float low = transform.position[i] - size[i] / 2f;
            float a = (low - origin[i]) / direction[i], b = (low + size[i] - origin[i]) / direction[i];
            near = MathF.Max(near, MathF.Min(a, b));
            far = MathF.Min(far, MathF.Max(a, b));
        }
        return near <= far;
    }
}

public class Rigidbody : Component
{
    public Vector3 velocity;
    public float mass = 1f;

    public void AddRelativeForce(Vector3 force) => velocity += transform.TransformDirection(force) * (Time.fixedDeltaTime / mass);
}

public class Animator : Component
{
    Dictionary<string, bool> parameters = new();

    public void SetBool(string name, bool value) => parameters[name] = value;
    public bool GetBool(string name) => parameters.GetValueOrDefault(name);
    /// <summary>
    /// The flag stays true until it is set false, whereas Unity resets a trigger once a transition
    /// uses it.
    /// </summary>
    public void SetTrigger(string name) => SetBool(name, true);
}

public class AudioSource : Component
{
    float level = 1f;
    public bool isPlaying { get; private set; }

    public float volume
    {
        get => level;
        set => level = Math.Clamp(value, 0f, 1f);
    }

    /// <summary>
    /// isPlaying stays true until Stop is called, whereas in Unity it turns false when the clip
    /// ends.
    /// </summary>
    public void Play() => isPlaying = true;
    public void Stop() => isPlaying = false;
}

public class TextMesh : Component
{
    public Color color = new(1f, 1f, 1f, 1f);
}

// El bucle de fotogramas, que en Unity hace el motor
public static class Engine
{
    public static List<GameObject> objects = new();
    internal static List<(IEnumerator routine, float at)> coroutines = new();
    static HashSet<(Collider, Collider)> touching = new();

    internal static List<T> Active<T>() => objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToList();

    public static void Frame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        var colliders = Active<Collider>();
        foreach (var body in Active<Rigidbody>())
        {
            var own = body.GetComponent<Collider>();
            var step = (body.velocity += Physics.gravity * deltaTime) * deltaTime;
            body.transform.position += step;
            // Se para sobre lo sólido
            if (colliders.Any(c => c != own && !c.isTrigger && c.Overlaps(own)))
            {
                body.transform.position -= step;
                body.velocity = new();
            }
        }
        HashSet<(Collider, Collider)> now = new();
        foreach (var a in colliders)
            foreach (var b in colliders)
                if (a != b && (a.isTrigger || b.isTrigger) && a.Overlaps(b) && now.Add((a, b)))
                    foreach (var script in a.gameObject.components.OfType<MonoBehaviour>())
                        script.Send(touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter", b);
        touching = now;
        foreach (var script in Active<MonoBehaviour>().Where(s => s.enabled))
        {
            if (!script.started)
            {
                script.started = true;
                script.Send("Start");
            }
            script.Send("Update");
        }
        foreach (var c in coroutines.Where(c => c.at <= Time.time).ToList())
        {
            coroutines.Remove(c);
            Resume(c.routine);
        }
        Input.keysDown.Clear();
    }

    internal static void Resume(IEnumerator routine)
    {
        if (routine.MoveNext())
            coroutines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f)));
    }
}
