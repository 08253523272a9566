// Stand-in for the Unity engine API (UnityEngine): a plain replacement, written from what src/
// calls, so that the scripts build and run here. The engine itself is not rebuilt.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Only a null check, whereas Unity also treats a destroyed object as false.
        /// </summary>
        public static implicit operator bool(Object o) => o != null;
    }

    public class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();
        public readonly Transform transform;
        public bool activeSelf { get; private set; } = true;

        // A new object joins the loaded scene, as in the engine.
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            SceneManagement.SceneManager.objects.Add(this);
        }

        /// <summary>
        /// Only sets the flag, whereas Unity also runs OnEnable or OnDisable and affects the
        /// object's children.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// No Awake is run here; in this stub Awake is called only when a scene loads. Unity calls
        /// Awake as soon as a component is added to an active object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        internal IEnumerable<Component> Components => components;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        // Runs the routine up to its first yield; the frames resume it (Engine.Frame).
        public void StartCoroutine(IEnumerator routine)
        {
            var waiting = new Engine.Routine { steps = routine };
            if (waiting.Resume())
            {
                SceneManagement.SceneManager.routines.Add(waiting);
            }
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator *(Vector2 v, float f) => new Vector2(v.x * f, v.y * f);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public static Vector3 zero => new Vector3(0, 0, 0);

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static float value => (float)random.NextDouble();

        // The bounds may come in either order.
        public static float Range(float min, float max) => min + value * (max - min);
    }

    public static class Time
    {
        public static float timeScale = 1f;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public enum KeyCode { Space, Escape, UpArrow, DownArrow }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        // Set by the scene for a body that moves itself and that only bodiless boxes stop.
        public bool isKinematic;
        public Vector2 position => transform.position;

        // A mass of 1 and the default force mode: one physics step of the force.
        public void AddForce(Vector2 force) => velocity += force * Engine.Step;
        public void Sleep() => velocity = new Vector2(0, 0);
    }

    public class BoxCollider2D : Component
    {
        public Vector2 size;
    }

    public struct ContactPoint2D
    {
        public Vector2 normal;
    }

    public class Collision2D
    {
        public GameObject gameObject;
        internal Vector2 normal;

        /// <summary>
        /// The index is ignored and every call gives the same normal.
        /// </summary>
        public ContactPoint2D GetContact(int index) => new ContactPoint2D { normal = normal };
    }

    public class AudioClip : Object
    {
    }

    // What the speakers would play comes out on standard output.
    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
            if (enabled)
            {
                Console.WriteLine("sound: " + clip.name);
            }
        }
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string trigger) => Console.WriteLine("trigger: " + trigger);
    }

    public static class Application
    {
        public static bool hasQuit;

        public static void Quit() => hasQuit = true;
    }
}
