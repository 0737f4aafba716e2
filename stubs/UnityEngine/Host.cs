// Stands in for the Unity engine: the frame loop, time, input, sound, materials and UI text.
// Host is the stand-in's own side, where the start builds a scene and runs frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static bool quit;
        public static Action<AudioClip> played;
        static readonly HashSet<Component> started = new HashSet<Component>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        // Empties the scene for a new one
        public static void Clear()
        {
            objects.Clear();
            started.Clear();
            touching.Clear();
            quit = false;
            played = null;
        }

        // Start, Update and OnTriggerEnter are private in scripts: called by name, as Unity does
        internal static void Call(Component c, string method, params object[] args) =>
            c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, args);

        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            List<Component> all = objects.SelectMany(o => o.components).ToList();
            // Start runs here for every component not yet started, including those on inactive
            // objects; Unity waits until the object is active.
            foreach (Component c in all.Where(started.Add).ToList())
            {
                Call(c, "Start");
            }
            foreach (Component c in all.Where(c => c.gameObject.activeSelf))
            {
                Call(c, "Update");
            }
            List<Rigidbody> bodies = all.OfType<Rigidbody>().ToList();
            foreach (Rigidbody body in bodies)
            {
                body.transform.position += body.velocity * deltaTime;
            }
            List<SphereCollider> moving = bodies.Select(b => b.GetComponent<SphereCollider>()).Where(s => s != null).ToList();
            foreach (SphereCollider trigger in all.OfType<SphereCollider>().Where(s => s.isTrigger && s.gameObject.activeSelf))
            {
                foreach (SphereCollider other in moving)
                {
                    float apart = System.Numerics.Vector3.Distance(trigger.transform.position.n, other.transform.position.n);
                    if (apart >= trigger.radius + other.radius)
                    {
                        touching.Remove((trigger, other));
                    }
                    else if (touching.Add((trigger, other)))
                    {
                        // Only the trigger's own object receives OnTriggerEnter here; Unity also
                        // sends it to the other collider's object.
                        foreach (Component c in trigger.gameObject.components.ToArray())
                        {
                            Call(c, "OnTriggerEnter", other);
                        }
                    }
                }
            }
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public enum KeyCode { W, A, S, D }

    // The start sets this frame's input
    public static class Input
    {
        public static readonly HashSet<string> keys = new HashSet<string>();
        public static bool mouseButton;
        public static Vector3 mousePosition;
        public static float mouseX, mouseY;

        public static bool GetKey(string name) => keys.Contains(name);
        public static bool GetKey(KeyCode key) => GetKey(key.ToString().ToLowerInvariant());
        /// <summary>
        /// True on every frame the button is held here; Unity returns true only on the frame it
        /// goes down.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseButton;
        public static float GetAxis(string axisName) => axisName == "Mouse X" ? mouseX : axisName == "Mouse Y" ? mouseY : 0;
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState;
    }

    public static class Application
    {
        public static void Quit() => Host.quit = true;
    }

    public class Material : Object { }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;

        public void Play() => Host.played?.Invoke(clip);
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}
