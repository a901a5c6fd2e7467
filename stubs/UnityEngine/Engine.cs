// Stand-in for the Unity engine's frame loop, input, time, log and scenes. The host sets the input,
// registers its scene and calls Engine.Frame.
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
        public static List<GameObject> objects = new();
        static List<(MonoBehaviour owner, IEnumerator routine, float wake)> coroutines = new();
        static HashSet<(Collider, Collider)> touching = new();

        public static void Frame()
        {
            Time.time += Time.deltaTime;
            List<Component> starting = Active().Where(component => !component.started).ToList();
            starting.ForEach(component => component.started = true);
            Send(starting, "Start");
            Send(Started(), "FixedUpdate");
            Step();
            Send(Started(), "Update");
            var due = coroutines.Where(coroutine => coroutine.wake <= Time.time && coroutine.owner.gameObject.activeSelf).ToList();
            coroutines.RemoveAll(due.Contains);
            due.ForEach(coroutine => Resume(coroutine.owner, coroutine.routine));
            Send(Started(), "LateUpdate");
            SceneManager.EndFrame();
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                coroutines.Add((owner, routine, Time.time + (wait == null ? 0f : wait.seconds)));
            }
        }

        internal static void Clear()
        {
            objects.Clear();
            coroutines.Clear();
            touching.Clear();
        }

        static List<Component> Active() => objects.Where(gameObject => gameObject.activeSelf).SelectMany(gameObject => gameObject.components).ToList();
        static IEnumerable<Component> Started() => Active().Where(component => component.started);

        // Calls each component's method of that name, private or public, where it has one.
        static void Send(IEnumerable<Component> components, string message, params object[] arguments)
        {
            foreach (Component component in components.ToList())
            {
                MethodInfo method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method != null)
                {
                    method.Invoke(component, arguments);
                }
            }
        }

        // Moves the bodies that no joint holds, then tells each pair of colliders that comes to overlap.
        static void Step()
        {
            foreach (Rigidbody body in Active().OfType<Rigidbody>())
            {
                if (body.GetComponent<FixedJoint>() == null)
                {
                    // No gravity is applied here and bodies never push each other apart, unlike
                    // Unity, where a Rigidbody falls under gravity by default and solid colliders
                    // block each other.
                    body.velocity = body.velocity + body.force * (Time.deltaTime / body.mass);
                    body.transform.position = body.transform.position + body.velocity * Time.deltaTime;
                    Vector3 turn = body.spin * (Time.deltaTime * 180f / (float)Math.PI);
                    body.transform.Rotate(turn.x, turn.y, turn.z);
                }
                body.force = Vector3.zero;
            }
            List<Collider> colliders = Active().OfType<Collider>().ToList();
            HashSet<(Collider, Collider)> overlapping = (from a in colliders
                from b in colliders.Skip(colliders.IndexOf(a) + 1)
                where (a.GetComponent<Rigidbody>() != null || b.GetComponent<Rigidbody>() != null)
                    && (a.transform.position - b.transform.position).magnitude < (a.transform.lossyScale.x + b.transform.lossyScale.x) / 2f
                select (a, b)).ToHashSet();
            // Sent whether or not either collider is a trigger, whereas Unity sends OnTriggerEnter
            // only when one of the two is.
            foreach ((Collider a, Collider b) in overlapping.Except(touching))
            {
                Send(a.gameObject.components, "OnTriggerEnter", b);
                Send(b.gameObject.components, "OnTriggerEnter", a);
            }
            touching = overlapping;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Every frame lasts a fixed 0.02 seconds and FixedUpdate runs once per frame, unlike
        /// Unity, where deltaTime follows real frame time and FixedUpdate runs on its own step.
        /// </summary>
        public static float deltaTime = 0.02f;
        internal static float time;
    }

    public static class Input
    {
        public static HashSet<string> buttons = new();
        public static Dictionary<string, float> axes = new();

        /// <summary>
        /// An unknown name gives false or 0 here, while Unity throws for a button or axis that is
        /// not set up in its input settings.
        /// </summary>
        public static bool GetButton(string name) => buttons.Contains(name);
        public static float GetAxis(string name) => axes.TryGetValue(name, out float value) ? value : 0f;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static Dictionary<string, Action> setUps = new();
        static string active;
        static string pending;

        // Registers the code that sets a scene up under its name, and loads that scene now.
        public static void Register(string name, Action setUp)
        {
            setUps[name] = setUp;
            LoadScene(name);
            EndFrame();
        }

        public static Scene GetActiveScene() => new Scene { name = active };

        // At the end of the frame every object is dropped and the scene is set up again.
        public static void LoadScene(string name) => pending = name;

        internal static void EndFrame()
        {
            if (pending != null)
            {
                active = pending;
                pending = null;
                Engine.Clear();
                setUps[active]();
            }
        }
    }
}
