// A plain stand-in for Unity's engine (UnityEngine), not Unity itself: only the members that
// src/Assets calls, and a Scene whose Frame does the engine's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Scene
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(float time, MonoBehaviour behaviour, string methodName)> invokes = new List<(float, MonoBehaviour, string)>();
        internal static readonly List<IEnumerator> coroutines = new List<IEnumerator>();
        internal static float time;

        public static void Clear()
        {
            objects.Clear();
            invokes.Clear();
            coroutines.Clear();
            time = 0f;
        }

        // 한 프레임: Start (처음 한 번), Update, 때가 된 Invoke, coroutine 한 걸음
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            time += deltaTime;
            var running = coroutines.ToArray();
            var behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToArray();
            foreach (var behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (var behaviour in behaviours)
                behaviour.Call("Update");
            foreach (var invoke in invokes.Where(i => i.time <= time).ToArray())
            {
                invokes.Remove(invoke);
                invoke.behaviour.Call(invoke.methodName);
            }
            foreach (var routine in running)
            {
                (routine.Current as Task)?.Wait();
                if (!routine.MoveNext())
                    coroutines.Remove(routine);
            }
        }
    }

    public class Object
    {
        public static T FindObjectOfType<T>() => Scene.objects.SelectMany(o => o.components).OfType<T>().FirstOrDefault();

        /// <summary>
        /// This stub ignores rotation, which Unity applies to the clone. It also copies components
        /// with MemberwiseClone, so a clone shares each array or list field with the original,
        /// whereas Unity gives the clone its own copies of serialized arrays.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var clone = new GameObject { tag = original.tag };
            foreach (var component in original.components.Where(c => !(c is Transform)))
                clone.Add((Component)component.MemberwiseClone());
            clone.transform.position = position;
            return clone;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject()
        {
            transform = AddComponent<Transform>();
            Scene.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

        internal Component Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public bool CompareTag(string tag) => this.tag == tag;

        /// <summary>
        /// A message that no behaviour handles is silently dropped here, where Unity by default
        /// logs an error. A handler with no parameter makes the reflective call throw, where Unity
        /// calls it without the argument.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray())
                behaviour.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void Invoke(string methodName, float time) => Scene.invokes.Add((Scene.time + time, this, methodName));

        // 첫 yield까지는 바로 실행된다
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                Scene.coroutines.Add(routine);
        }

        internal void Call(string methodName, params object[] args) =>
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }

    // 회전은 없음: right는 언제나 Vector3.right
    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 right => Vector3.right;
    }

    public class Collider : Component { }

    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;
        public Vector3 velocity;
    }

    public enum RigidbodyConstraints { None = 0, FreezeRotation = 112 }

    public class Collision
    {
        public readonly GameObject gameObject;

        public Collision(GameObject gameObject) => this.gameObject = gameObject;
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 right => new Vector3(1f, 0f, 0f);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp01(t);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        public static readonly Quaternion identity;
    }

    public static class Mathf
    {
        public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Random
    {
        public static int Range(int minInclusive, int maxExclusive) => System.Random.Shared.Next(minInclusive, maxExclusive);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);

        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public class SerializeField : Attribute { }

    public static class JsonUtility
    {
        /// <summary>
        /// Unity's JsonUtility writes public and SerializeField fields but no properties. This stub
        /// writes public fields and public properties, and it skips private fields even when they
        /// carry SerializeField.
        /// </summary>
        public static string ToJson(object obj, bool prettyPrint) =>
            JsonSerializer.Serialize(obj, obj.GetType(), new JsonSerializerOptions { IncludeFields = true, WriteIndented = prettyPrint, IndentSize = 4 });
    }
}
