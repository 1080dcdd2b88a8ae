// Stand-in for the Unity engine: time, input, log, camera, assets and the frame loop that the host
// calls in place of Unity's player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Input
    {
        /// <summary>
        /// In screen pixels. The host sets it where the pointer is.
        /// </summary>
        public static Vector3 mousePosition { get; set; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// An orthographic camera looking down z.
    /// </summary>
    public class Camera : Component
    {
        public float orthographicSize = 5;
        public int pixelWidth = 1920;
        public int pixelHeight = 1080;

        /// <summary>
        /// The first active camera tagged MainCamera, or null.
        /// </summary>
        public static Camera main => GameObject.all
            .Where(g => g.activeInHierarchy && g.tag == "MainCamera")
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = 2 * orthographicSize / pixelHeight;
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x - pixelWidth / 2f) * unit,
                centre.y + (position.y - pixelHeight / 2f) * unit, centre.z + position.z);
        }
    }

    public class LineRenderer : Component
    {
        private Vector3[] _positions = new Vector3[0];

        public int positionCount => _positions.Length;

        public void SetPositions(Vector3[] positions)
        {
            _positions = (Vector3[])positions.Clone();
        }

        public Vector3 GetPosition(int index) => _positions[index];
    }

    public class Canvas : Component
    {
    }

    public class CanvasGroup : Component
    {
        public bool blocksRaycasts = true;
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
    }

    public class Font : Object
    {
        public Material material = new Material();
    }

    public static class Resources
    {
        public static Object GetBuiltinResource(Type type, string path)
        {
            Object resource = (Object)Activator.CreateInstance(type);
            resource.name = path;
            return resource;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// The host's loop, in place of Unity's player: each Run is one frame.
    /// </summary>
    public static class Frame
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float resumeAt;
            public int frame;
        }

        private static readonly List<Routine> _routines = new List<Routine>();
        private static int _count;

        /// <summary>
        /// Runs one frame of the given length: Awake once for each component of an active object,
        /// then Start once, then Update, then the coroutines that are due.
        /// </summary>
        public static void Run(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            _count++;
            Call("Awake", b => !b.awoken, b => b.awoken = true);
            Call("Start", b => b.awoken && !b.started, b => b.started = true);
            Call("Update", b => b.started, b => { });
            foreach (Routine routine in _routines.ToList())
            {
                bool live = routine.owner != null && routine.owner.gameObject.activeInHierarchy;
                if (!live || (routine.frame != _count && Time.time >= routine.resumeAt))
                {
                    _routines.Remove(routine);
                    if (live)
                    {
                        Resume(routine);
                    }
                }
            }
        }

        private static void Call(string method, Func<MonoBehaviour, bool> due, Action<MonoBehaviour> mark)
        {
            List<MonoBehaviour> behaviours = GameObject.all.ToList()
                .SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(due).ToList();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.destroyed || !behaviour.gameObject.activeInHierarchy)
                {
                    continue;
                }
                mark(behaviour);
                MethodInfo m = behaviour.GetType().GetMethod(method,
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
                m?.CreateDelegate<Action>(behaviour)();
            }
        }

        /// <summary>
        /// Runs the routine to its next yield and keeps it while it has more, until the time it
        /// waits for, or the next frame.
        /// </summary>
        internal static void Resume(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                return;
            }
            routine.frame = _count;
            routine.resumeAt = Time.time + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
            _routines.Add(routine);
        }
    }
}
