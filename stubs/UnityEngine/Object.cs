// Stand-in for the Unity engine: objects, components and the transform hierarchy, with only the
// members the game's scripts and their host call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>
        /// Takes the object out of play at once; a GameObject takes its components and children.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                GameObject.all.Remove(go);
                go.components.ForEach(c => c.destroyed = true);
                foreach (GameObject child in GameObject.all.Where(g => g.transform.parent == go.transform).ToList())
                {
                    Destroy(child);
                }
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
            }
        }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        /// <summary>
        /// Runs the routine up to its first yield now; the frame loop resumes it later.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Frame.Resume(new Frame.Routine { owner = this, body = routine });
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            all.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        /// <summary>
        /// Adding a RectTransform replaces the Transform; a UI graphic brings one, as in Unity.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            if (typeof(UI.Graphic).IsAssignableFrom(typeof(T)) && !(transform is RectTransform))
            {
                AddComponent<RectTransform>();
            }
            T component = new T { gameObject = this, name = name };
            if (component is Transform t)
            {
                if (transform != null)
                {
                    t.parentObject = transform.parentObject;
                    t.localPosition = transform.localPosition;
                    t.rotation = transform.rotation;
                    components.Remove(transform);
                }
                transform = t;
            }
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Transform : Component, IEnumerable
    {
        internal GameObject parentObject;
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent => parentObject?.transform;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 world = position;
            parentObject = parent?.gameObject;
            if (worldPositionStays)
            {
                position = world;
            }
        }

        /// <summary>
        /// Turns by the given Euler angles about the object's own axes.
        /// </summary>
        public void Rotate(Vector3 eulers)
        {
            rotation = rotation * Quaternion.Euler(eulers);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }

        public IEnumerator GetEnumerator() =>
            GameObject.all.Where(g => g.transform.parent == this).Select(g => g.transform).GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        /// <summary>
        /// Centred on the pivot, sized by sizeDelta.
        /// </summary>
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
    }
}
