// Stands in for Unity's player loop: builds scenes from the builders the start registers, wakes
// objects (Awake, OnEnable, Main, then Start), runs frames of Update, bodies, coroutines, invokes
// and destroys, loads scenes at the end of a frame, and delivers input, focus and contacts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;
        public static Action[] Scenes = new Action[0];

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Call> invokes = new List<Call>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static int? sceneToLoad;
        internal static bool building;
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Touch> touches = new List<Touch>();
        static readonly List<KeyCode> keys = new List<KeyCode>();
        static int frame;
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal class Call
        {
            public readonly MonoBehaviour owner; public readonly string method; public float due; public readonly float rate;
            public Call(MonoBehaviour owner, string method, float due, float rate) { this.owner = owner; this.method = method; this.due = due; this.rate = rate; }
        }

        class Routine
        {
            public MonoBehaviour owner; public IEnumerator body; public Func<bool> ready;
        }

        /// <summary>Drops everything, resets the clocks and builds scene 0.</summary>
        public static void Start()
        {
            foreach (var o in objects.ToList()) Drop(o);
            invokes.Clear(); routines.Clear(); doomed.Clear(); touches.Clear(); keys.Clear();
            Time.time = 0; Time.timeScale = 1; frame = 0; sceneToLoad = null;
            Load(0);
        }

        public static void Run(float seconds)
        {
            for (int i = Math.Max(1, (int)Math.Round(seconds / FrameTime)); i > 0; i--) Frame();
        }

        public static void Frame()
        {
            frame++;
            // Each frame advances by a fixed 1/60 s times timeScale, regardless of real elapsed
            // time, where Unity measures the actual frame time.
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.touches = touches.ToArray();
            Input.keys = keys.ToArray();
            touches.Clear(); keys.Clear();

            foreach (var b in Live().Where(b => !b.started).ToList())
            {
                b.started = true;
                if (Send(b, "Start", new object[0]) is IEnumerator start) Run(b, start);
            }
            foreach (var b in Live().Where(b => b.started).ToList())
                if (!b.destroyed) Send(b, "Update", new object[0]);

            // Bodies only fall under a fixed -9.81 gravity and move by their velocity, once per
            // frame after Update. Unlike Unity, there is no fixed timestep, no Physics2D.gravity
            // and no collision solving, and contacts come only from Contact.
            foreach (var body in objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody2D>()).Where(r => r != null))
                if (body.simulated && body.bodyType == RigidbodyType2D.Dynamic)
                {
                    body.velocity += new Vector2(0, -9.81f * body.gravityScale * Time.deltaTime);
                    body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
                    body.transform.eulerAngles += new Vector3(0, 0, body.angularVelocity * Time.deltaTime);
                }

            foreach (var r in routines.ToList())
                if (r.owner.destroyed) routines.Remove(r);
                else if (r.ready()) Step(r);

            foreach (var c in invokes.OrderBy(c => c.due).ToList())
            {
                if (c.owner.destroyed) invokes.Remove(c);
                else if (Time.time >= c.due)
                {
                    if (c.rate > 0) c.due += c.rate; else invokes.Remove(c);
                    Send(c.owner, c.method, new object[0]);
                }
            }

            foreach (var o in doomed.ToList()) Drop((GameObject)o);
            doomed.Clear();

            if (sceneToLoad is int scene)
            {
                sceneToLoad = null;
                foreach (var o in objects.Where(o => o.transform.parent == null && !o.kept).ToList()) Drop(o);
                Load(scene);
            }
        }

        /// <summary>A touch for the next frame: Began is a tap, Moved a swipe by delta.</summary>
        public static void Touch(TouchPhase phase, Vector2 delta) => touches.Add(new Touch { phase = phase, deltaPosition = delta, deltaTime = FrameTime });

        /// <summary>A key pressed down in the next frame.</summary>
        public static void Key(KeyCode key) => keys.Add(key);

        public static void Focus(bool hasFocus)
        {
            foreach (var b in Live().ToList()) Send(b, "OnApplicationFocus", new object[] { hasFocus });
        }

        /// <summary>
        /// a touches b: with trigger, a and each child of a with an enabled collider enter b's
        /// trigger; otherwise a collides with b. Both sides get the message; a disabled collider
        /// touches nothing.
        /// </summary>
        public static void Contact(GameObject a, GameObject b, bool trigger)
        {
            var other = b.GetComponent<Collider2D>();
            if (other == null || !other.enabled || !b.activeInHierarchy) return;
            foreach (var part in trigger ? Tree(a) : new[] { a })
            {
                var mine = part.GetComponent<Collider2D>();
                if (mine == null || !mine.enabled || !part.activeInHierarchy) continue;
                if (trigger) { Send(part, "OnTriggerEnter2D", new[] { other }, false); Send(b, "OnTriggerEnter2D", new[] { mine }, false); }
                else { Send(part, "OnCollisionEnter2D", new[] { new Collision2D(other) }, false); Send(b, "OnCollisionEnter2D", new[] { new Collision2D(mine) }, false); }
            }
        }

        static void Load(int scene)
        {
            int first = objects.Count;
            building = true;
            Scenes[scene]();
            building = false;
            foreach (var o in objects.Skip(first).Where(o => o.transform.parent == null).ToList()) Wake(o);
        }

        /// <summary>Awake, then OnEnable and Main, for each behaviour of an object that is now active.</summary>
        internal static void Wake(GameObject root)
        {
            foreach (var o in Tree(root).Where(o => o.activeInHierarchy).ToList())
                foreach (var b in o.components.OfType<MonoBehaviour>().ToList())
                {
                    bool first = !b.awoken;
                    b.awoken = true;
                    if (first) Send(b, "Awake", new object[0]);
                    if (!b.enabled) continue;
                    Send(b, "OnEnable", new object[0]);
                    // Main is sent after the first OnEnable, a message Unity itself never sends.
                    if (first) Send(b, "Main", new object[0]);
                }
        }

        internal static GameObject Clone(GameObject original, Transform parent)
        {
            var copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name) { tag = original.tag, layer = original.layer };
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.eulerAngles = original.transform.eulerAngles;
            foreach (var c in original.components.Where(c => !(c is Transform)))
            {
                var k = c.Copy();
                k.gameObject = copy;
                if (k is MonoBehaviour m) m.awoken = m.started = false;
                copy.components.Add(k);
            }
            foreach (var child in original.transform.children.ToList()) Clone(child.gameObject, copy.transform);
            if (!original.activeSelf) copy.SetActive(false);
            return copy;
        }

        internal static void Run(MonoBehaviour owner, IEnumerator body) => Step(new Routine { owner = owner, body = body });

        static void Step(Routine r)
        {
            if (!r.body.MoveNext()) { routines.Remove(r); return; }
            int yielded = frame;
            float at = Time.time;
            r.ready = r.body.Current switch
            {
                WaitForSeconds w => () => Time.time >= at + w.seconds,
                WWW _ => () => true,
                _ => () => frame > yielded,
            };
            if (!routines.Contains(r)) routines.Add(r);
        }

        /// <summary>Calls a method of any visibility by name; a missing one is an error only where asked.</summary>
        internal static object Send(MonoBehaviour b, string method, object[] args) => Send(b.gameObject, method, args, false, b);

        internal static object Send(GameObject target, string method, object[] args, bool needed, MonoBehaviour only = null)
        {
            object result = null;
            bool found = false;
            foreach (var b in only != null ? new[] { only } : target.components.OfType<MonoBehaviour>().ToArray())
            {
                var key = (b.GetType(), method, args.Length);
                if (!methods.TryGetValue(key, out var m))
                    methods[key] = m = key.Item1.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
                if (m == null) continue;
                found = true;
                try { result = m.Invoke(b, args); }
                catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
            }
            if (needed && !found) Console.WriteLine("SendMessage " + method + " has no receiver!");
            return result;
        }

        static IEnumerable<MonoBehaviour> Live() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.awoken && b.enabled);

        static IEnumerable<GameObject> Tree(GameObject root) =>
            new[] { root }.Concat(root.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));

        static void Drop(GameObject o)
        {
            foreach (var child in Tree(o).ToList())
            {
                child.destroyed = true;
                foreach (var c in child.components) c.destroyed = true;
                objects.Remove(child);
            }
            o.transform.parent = null;
        }
    }
}
