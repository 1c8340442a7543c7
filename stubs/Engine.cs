// Stand-in for the Unity engine: the scene, its frame loop, physics and timers, and what the host feeds in.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Timer
        {
            public MonoBehaviour owner;
            public string name;
            public float set;
            public float due;
            public float repeatRate;
            public Action run;
        }

        // Timers and deaths due within this much of the clock count as due, as the clock is a float sum.
        private const float Slack = 0.001f;

        internal static List<GameObject> scene = new List<GameObject>();
        internal static List<Timer> timers = new List<Timer>();
        internal static List<(GameObject obj, float at)> doomed = new List<(GameObject, float)>();
        private static HashSet<(GameObject, GameObject)> contacts = new HashSet<(GameObject, GameObject)>();

        public static IEnumerable<GameObject> Objects => scene.Where(o => o.activeInHierarchy);

        // Empties the scene and sets the clock and input back, as at a fresh start.
        public static void Reset()
        {
            scene.Clear();
            timers.Clear();
            doomed.Clear();
            contacts.Clear();
            Input.pressed.Clear();
            Input.down.Clear();
            Input.axes.Clear();
            Time.time = 0;
            Application.isPlaying = true;
        }

        // A template kept out of the scene: never started, updated or collided.
        public static GameObject Prefab(string name)
        {
            var prefab = new GameObject(name);
            scene.Remove(prefab);
            return prefab;
        }

        public static void Press(KeyCode key) => Input.pressed.Add(key);

        public static void Hold(string axisName, float value) => Input.axes[axisName] = value;

        internal static void Schedule(MonoBehaviour owner, string name, float delay, float repeatRate, Action run) =>
            timers.Add(new Timer { owner = owner, name = name, set = Time.time, due = Time.time + delay, repeatRate = repeatRate, run = run });

        public static void Run(float seconds)
        {
            float end = Time.time + seconds - Slack;
            while (Time.time < end && Application.isPlaying)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            Time.time += Time.deltaTime;
            Input.down = Input.pressed;
            Input.pressed = new HashSet<KeyCode>();

            List<GameObject> live = Objects.ToList();
            List<MonoBehaviour> behaviours = live.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                behaviour.Send("Update");
            }

            foreach (GameObject obj in live)
            {
                Rigidbody body = obj.GetComponent<Rigidbody>();
                if (body != null)
                {
                    // Bodies move by velocity alone here, with no gravity or drag; Unity's
                    // Rigidbody falls under gravity by default.
                    obj.transform.position += body.velocity * Time.deltaTime;
                }
            }
            // Only sphere colliders take part here, unlike Unity, which also handles box, capsule
            // and mesh colliders.
            Collide(live.Where(o => o.GetComponent<SphereCollider>() != null).ToList());

            // A timer set in this frame waits for the next, even with no delay.
            foreach (Timer timer in timers.Where(t => t.due <= Time.time + Slack && t.set < Time.time).ToList())
            {
                // An earlier timer may have cancelled this one.
                if (!timers.Contains(timer))
                {
                    continue;
                }
                if (timer.repeatRate > 0)
                {
                    timer.due += timer.repeatRate;
                }
                else
                {
                    timers.Remove(timer);
                }
                timer.run();
            }

            foreach ((GameObject obj, float at) death in doomed.Where(d => d.at <= Time.time + Slack).ToList())
            {
                doomed.Remove(death);
                scene.Remove(death.obj);
                timers.RemoveAll(t => t.owner.gameObject == death.obj);
            }
        }

        // Spheres that touch, at least one with a Rigidbody, each get OnCollisionEnter once as the contact begins.
        private static void Collide(List<GameObject> solids)
        {
            var touching = new HashSet<(GameObject, GameObject)>();
            for (int i = 0; i < solids.Count; i++)
            {
                for (int j = i + 1; j < solids.Count; j++)
                {
                    GameObject a = solids[i], b = solids[j];
                    if ((a.GetComponent<Rigidbody>() != null || b.GetComponent<Rigidbody>() != null) &&
                        (a.transform.position - b.transform.position).magnitude <= Radius(a) + Radius(b))
                    {
                        touching.Add((a, b));
                        if (!contacts.Contains((a, b)))
                        {
                            // Touching bodies are not pushed apart here, unlike Unity, which also
                            // resolves the overlap of non-trigger colliders.
                            Hit(a, b);
                            Hit(b, a);
                        }
                    }
                }
            }
            contacts = touching;
        }

        private static float Radius(GameObject obj) => obj.GetComponent<SphereCollider>().radius * obj.transform.localScale.x;

        private static void Hit(GameObject obj, GameObject other)
        {
            foreach (MonoBehaviour behaviour in obj.components.OfType<MonoBehaviour>().ToList())
            {
                behaviour.Send("OnCollisionEnter", new Collision { gameObject = other });
            }
        }
    }
}
