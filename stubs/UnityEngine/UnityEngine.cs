// Заглушка вместо движка Unity (stand-in for the Unity engine): только то, что вызывают скрипты,
// и цикл кадров, который их запускает (Awake, Start, Update, корутины, Invoke).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Unlike Unity, whose FindObjectOfType skips components on inactive GameObjects by
        /// default, this stub also returns components of inactive ones.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object =>
            Engine.objects.SelectMany(o => o.components).OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component => gameObject.components.OfType<T>().FirstOrDefault();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);

        public void Invoke(string methodName, float time) =>
            Engine.pending.Add(new Engine.Pending { owner = this, method = methodName, at = Engine.now + time });

        public void CancelInvoke(string methodName) =>
            Engine.pending.RemoveAll(p => p.owner == this && p.method == methodName);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        /// <summary>
        /// Only the flag changes: pending coroutines keep running after SetActive(false), whereas
        /// Unity stops a behaviour's coroutines when its GameObject is deactivated.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        // Как в Unity: компонент добавляется и сразу получает Awake
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this, name = name };
            components.Add(component);
            // Awake runs here even when the GameObject is inactive; Unity defers Awake on an
            // inactive GameObject until it is activated.
            Engine.Call(component, "Awake");
            return component;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public struct Vector3
    {
        public float x, y, z;
    }

    public class Camera : Component
    {
        /// <summary>
        /// Returns the first Camera found, with no check of the MainCamera tag that Unity's
        /// Camera.main requires.
        /// </summary>
        public static Camera main => FindObjectOfType<Camera>();
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Input
    {
        internal static bool pressed;
        public static bool anyKeyDown { get; internal set; }

        // Хост нажимает клавишу: anyKeyDown истинно только в следующем кадре
        public static void PressKey() => pressed = true;
    }

    public static class Mathf
    {
        public static int RoundToInt(float f) => (int)Math.Round(f);

        public static int FloorToInt(float f) => (int)Math.Floor(f);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine($"ERROR: {message}");
    }

    public struct Color
    {
        public float r, g, b, a;

        public static Color white => new Color { r = 1, g = 1, b = 1, a = 1 };

        public static Color operator *(Color c, float f) =>
            new Color { r = c.r * f, g = c.g * f, b = c.b * f, a = c.a * f };
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
        public float length;
    }

    // Вместо звукового устройства: печатает имя клипа и ничего не играет
    public class AudioSource : Component
    {
        public AudioClip clip;

        public void Play() => Console.WriteLine($"♪ {clip.name}");

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Console.WriteLine($"♪ {clip.name}");
    }

    public class ParticleSystem : Component
    {
        public void Play() => Console.WriteLine($"✨ {name}");
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    // Цикл кадров движка
    public static class Engine
    {
        internal class Pending
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public string method;
            public double at;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Pending> pending = new List<Pending>();
        internal static double now;

        // Загрузка новой сцены: объекты, корутины и Invoke прежней уходят
        public static void LoadScene()
        {
            objects.Clear();
            pending.Clear();
            now = 0;
        }

        // Один кадр длиной seconds
        public static void Step(float seconds)
        {
            Time.deltaTime = seconds;
            now += seconds;
            Input.anyKeyDown = Input.pressed;
            Input.pressed = false;

            // Start — один раз перед первым Update; оба — только у активных объектов
            var behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (var behaviour in behaviours.Where(b => !b.started && b.gameObject.activeSelf))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (var behaviour in behaviours.Where(b => b.started && b.gameObject.activeSelf))
            {
                Call(behaviour, "Update");
            }

            foreach (var p in pending.Where(p => p.at <= now).ToList())
            {
                if (!pending.Remove(p)) continue;
                if (p.routine != null) Resume(p.owner, p.routine);
                else Call(p.owner, p.method);
            }
        }

        // Корутина идёт до следующего yield и ждёт его WaitForSeconds
        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                double wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
                pending.Add(new Pending { owner = owner, routine = routine, at = now + wait });
            }
        }

        internal static void Call(object target, string method) =>
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(target, null);
    }
}
