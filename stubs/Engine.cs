// Stand-in for the Unity engine's player loop, 2D physics and scene loading: a plain replacement
// that runs src/'s scripts here. The engine itself is not rebuilt.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float Step = 0.02f;

        internal class Routine
        {
            internal IEnumerator steps;
            internal float wait;

            internal bool Resume()
            {
                bool more = steps.MoveNext();
                wait = more && steps.Current is WaitForSeconds delay ? delay.seconds : 0;
                return more;
            }
        }

        // One frame with these keys held: FixedUpdate and a physics step while time runs, then
        // Update, then the coroutines that waited before the frame.
        public static void Frame(IEnumerable<KeyCode> keys)
        {
            Input.before = Input.held;
            Input.held = new HashSet<KeyCode>(keys);
            var scene = SceneManager.objects;
            var waiting = SceneManager.routines.ToArray();
            if (Time.timeScale > 0)
            {
                Send("FixedUpdate", scene);
                Physics(scene);
            }
            Send("Update", scene);
            foreach (var routine in waiting)
            {
                routine.wait -= Step * Time.timeScale;
                if (routine.wait < 1e-4f && scene == SceneManager.objects && !routine.Resume())
                {
                    SceneManager.routines.Remove(routine);
                }
            }
        }

        // Calls the named method, private or public, on each enabled behaviour of the active
        // objects, until one of the calls loads another scene.
        internal static void Send(string message, IEnumerable<GameObject> objects, params object[] args)
        {
            var scene = SceneManager.objects;
            foreach (var behaviour in objects.SelectMany(o => o.Components).OfType<MonoBehaviour>().ToArray())
            {
                if (scene == SceneManager.objects && behaviour.enabled && behaviour.gameObject.activeSelf)
                {
                    behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, args);
                }
            }
        }

        // Bodies move by their velocity, then each body that overlaps a box is put back out along
        // the axis of least overlap. A kinematic body meets only bodiless boxes and stops on that
        // axis; any other bounces away (bounciness 1) and both objects get OnCollisionEnter2D.
        static void Physics(List<GameObject> scene)
        {
            var boxes = scene.Where(o => o.activeSelf).Select(o => o.GetComponent<BoxCollider2D>()).Where(b => b).ToArray();
            var bodies = boxes.Where(b => b.GetComponent<Rigidbody2D>()).ToArray();
            foreach (var box in bodies)
            {
                var body = box.GetComponent<Rigidbody2D>();
                box.transform.position = body.position + body.velocity * Step;
            }
            foreach (var box in bodies)
            {
                var body = box.GetComponent<Rigidbody2D>();
                foreach (var other in boxes.Where(o => o != box && !(body.isKinematic && o.GetComponent<Rigidbody2D>())))
                {
                    Vector2 at = box.transform.position, apart = new Vector2(at.x - other.transform.position.x, at.y - other.transform.position.y);
                    float overlapX = (box.size.x + other.size.x) / 2 - Math.Abs(apart.x);
                    float overlapY = (box.size.y + other.size.y) / 2 - Math.Abs(apart.y);
                    if (overlapX <= 0 || overlapY <= 0)
                    {
                        continue;
                    }
                    bool onX = overlapX < overlapY;
                    float side = (onX ? apart.x : apart.y) < 0 ? -1 : 1, speed = body.isKinematic ? 0 : side;
                    var normal = onX ? new Vector2(side, 0) : new Vector2(0, side);
                    box.transform.position = at + normal * Math.Min(overlapX, overlapY);
                    var v = body.velocity;
                    body.velocity = onX ? new Vector2(speed * Math.Abs(v.x), v.y) : new Vector2(v.x, speed * Math.Abs(v.y));
                    if (!body.isKinematic)
                    {
                        Send("OnCollisionEnter2D", new[] { box.gameObject }, new Collision2D { gameObject = other.gameObject, normal = normal });
                        Send("OnCollisionEnter2D", new[] { other.gameObject }, new Collision2D { gameObject = box.gameObject, normal = normal * -1 });
                    }
                }
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string current;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Engine.Routine> routines = new List<Engine.Routine>();

        // What builds a scene's objects and sets their inspector values.
        public static void Register(string name, Action build) => scenes[name] = build;

        // Ends the current scene's objects and coroutines, builds the named one, then Awake.
        public static void LoadScene(string name)
        {
            Console.WriteLine("scene: " + name);
            current = name;
            objects = new List<GameObject>();
            routines = new List<Engine.Routine>();
            scenes[name]();
            Engine.Send("Awake", objects.ToArray());
        }
    }
}
