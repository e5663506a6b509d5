// Stand-in for the Unity engine, with Engine, which plays frames.
global using Vector3 = System.Numerics.Vector3;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;

    public static void Destroy(GameObject obj, float t = 0) => Engine.After(t, () => obj.destroyed = true);
}

public class GameObject : Object
{
    public string tag;
    public Transform transform;
    public bool activeSelf = true;
    internal bool destroyed;
    internal List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
        Engine.objects.Add(this);
    }

    public static implicit operator bool(GameObject obj) => obj != null && !obj.destroyed && (obj.transform.parent == null || obj.transform.parent.gameObject);

    /// <summary>
    /// Deactivating sends no OnDisable in this stub, unlike Unity, which calls OnDisable on the
    /// object's enabled scripts.
    /// </summary>
    public void SetActive(bool value)
    {
        if (value && !activeSelf)
        {
            activeSelf = true;
            components.OfType<MonoBehaviour>().ToList().ForEach(script => script.Wake());
        }
        activeSelf = value;
    }

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        if (activeSelf)
        {
            (component as MonoBehaviour)?.Wake();
        }
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
}

public class Component : Object
{
    public GameObject gameObject;
    public bool enabled = true;

    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
    internal bool awake, started;

    internal void Send(string message, params object[] args) => GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);

    internal void Wake()
    {
        if (!awake)
        {
            awake = true;
            Send("Awake");
        }
        Send("OnEnable");
    }

    /// <summary>
    /// Only WaitForSeconds yields work in this stub; any other yielded value throws here, whereas
    /// Unity resumes on the next frame after a null yield.
    /// </summary>
    public void StartCoroutine(IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            Engine.After(((WaitForSeconds)routine.Current).seconds, () => StartCoroutine(routine));
        }
    }

    public void Invoke(string methodName, float time) => Engine.After(time, () => Send(methodName));

    public static void print(object message) => Console.Error.WriteLine(message);
}

public class Transform : Component
{
    public Vector3 localPosition;

    public Transform parent
    {
        get;
        set
        {
            localPosition = position - (value?.position ?? default);
            field = value;
        }
    }

    public Vector3 position => localPosition + (parent?.position ?? default);

    public void Translate(Vector3 translation) => localPosition += translation;

    /// <summary>
    /// Rotate and LookAt do nothing in this stub, unlike Unity, where they change the transform's
    /// rotation.
    /// </summary>
    public void Rotate(float x, float y, float z) { }

    public void LookAt(Vector3 target) { }
}

public static class Directions
{
    extension(Vector3)
    {
        public static Vector3 forward => Vector3.UnitZ;
        public static Vector3 back => -Vector3.UnitZ;
        public static Vector3 left => -Vector3.UnitX;
        public static Vector3 right => Vector3.UnitX;
        public static Vector3 up => Vector3.UnitY;
    }
}

public static class Physics
{
    /// <summary>
    /// Each enabled BoxCollider on a live object is treated as a sphere of radius 0.5 around its
    /// position, unlike Unity, which tests the box's real shape and size.
    /// </summary>
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
    {
        hitInfo = null;
        foreach (BoxCollider collider in Engine.Live<BoxCollider>())
        {
            Vector3 to = collider.transform.position - origin;
            float along = Vector3.Dot(to, direction), near = along - MathF.Sqrt(0.25f - (to - direction * along).LengthSquared());
            if (near > 0 && (hitInfo == null || near < hitInfo.distance))
            {
                hitInfo = new RaycastHit { distance = near, collider = collider };
            }
        }
        return hitInfo != null;
    }
}

public class RaycastHit
{
    public float distance;
    public BoxCollider collider;

    public Transform transform => collider.transform;
}

public class BoxCollider : Component { }

public class MeshRenderer : Component { }

public record Collision(GameObject gameObject);

public record WaitForSeconds(float seconds);

public class HideInInspector : Attribute { }

public static class Time
{
    public static float time, deltaTime, timeScale = 1;
}

public static class Random
{
    public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
}

public static class Debug
{
    public static void DrawLine(Vector3 start, Vector3 end) { }
}

public static class PlayerPrefs
{
    /// <summary>
    /// Values live only in memory in this stub, unlike Unity, which keeps PlayerPrefs between runs.
    /// </summary>
    static Dictionary<string, object> prefs = new();

    public static int GetInt(string key) => prefs.GetValueOrDefault(key) as int? ?? 0;
    public static void SetInt(string key, int value) => prefs[key] = value;
    public static string GetString(string key) => prefs.GetValueOrDefault(key) as string ?? "";
    public static void SetString(string key, string value) => prefs[key] = value;
    public static void DeleteAll() => prefs.Clear();
}

public class AudioClip : Object { }

public class AudioSource : Component
{
    /// <summary>
    /// Prints the clip's name to standard error instead of playing it, unlike Unity.
    /// </summary>
    public void PlayOneShot(AudioClip clip) => MonoBehaviour.print(clip.name);
}

public class CanvasGroup : Component
{
    public bool interactable = true;
}

public static class Engine
{
    internal static List<GameObject> objects = new();
    static PriorityQueue<Action, float> timers = new();

    internal static void After(float seconds, Action action) => timers.Enqueue(action, Time.time + seconds);

    internal static List<T> Live<T>() where T : Component => objects.Where(o => o && o.activeSelf).SelectMany(o => o.components.OfType<T>()).Where(c => c.enabled).ToList();

    public static void Frame(float seconds)
    {
        Time.deltaTime = seconds * Time.timeScale;
        Time.time += Time.deltaTime;
        List<BoxCollider> colliders = Live<BoxCollider>();
        // Each frame, every collider closer than one unit to another sends OnCollisionEnter to its
        // scripts, unlike Unity, which sends it once when contact begins and only when a Rigidbody
        // is involved.
        foreach (var (box, other) in from box in colliders from other in colliders where box != other && (box.transform.position - other.transform.position).Length() < 1 select (box, other))
        {
            box.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(script => script.Send("OnCollisionEnter", new Collision(other.gameObject)));
        }
        foreach (MonoBehaviour script in Live<MonoBehaviour>())
        {
            if (!script.started)
            {
                script.started = true;
                script.Send("Start");
            }
            script.Send("Update");
        }
        while (timers.TryPeek(out _, out float due) && due <= Time.time)
        {
            timers.Dequeue().Invoke();
        }
    }

    public static void Reset()
    {
        objects.Clear();
        timers.Clear();
        Time.time = 0;
        Time.timeScale = 1;
    }
}
