// Stand-in for Unity's engine, not Unity itself: the object model (objects, components, scripts
// and transforms) with only the members that the game's scripts call. Engine.cs runs it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// A destroyed object still counts as true and unequal to null in this stub, unlike Unity,
        /// whose bool conversion and == treat a destroyed object as null.
        /// </summary>
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null);
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !ReferenceEquals(a, b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        public static Object FindObjectOfType(Type type) => Engine.Found(type).FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object => Engine.Found(typeof(T)).Cast<T>().ToArray();

        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        bool active = true;
        internal bool kept, destroyed;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            foreach (var type in components.Where(t => t != typeof(RectTransform)))
                AddComponent(type);
            Engine.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type) => Attach((Component)Activator.CreateInstance(type));

        Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var found = t.gameObject.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return default;
        }

        /// <summary>Prints the change where it shows; scripts below it wake or stop as in Unity.</summary>
        public void SetActive(bool value)
        {
            if (active == value)
                return;
            bool parentShown = transform.parent == null || transform.parent.gameObject.activeInHierarchy;
            active = value;
            if (!parentShown || destroyed)
                return;
            Engine.Print((value ? "[shown] " : "[hidden] ") + name);
            if (value)
                Engine.Activate(this);
            else
                Engine.Deactivate(this);
        }

        public static GameObject Find(string name) => Engine.Active.FirstOrDefault(o => o.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => Engine.Active.FirstOrDefault(o => o.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        internal bool done;
        int frame;
        double resumeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool Ready => !done && Engine.frame > frame && Engine.scaledTime + 1e-6 >= resumeAt;

        internal void Step()
        {
            frame = Engine.frame;
            done = true;
            Engine.Guard(() => done = !routine.MoveNext());
            if (!done)
                resumeAt = Engine.scaledTime + (routine.Current is WaitForSeconds wait ? wait.seconds : 0);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>Positions and angles are kept in world space; a parent only groups and hides.</summary>
    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        Vector3 euler;
        public Vector3 position;

        public Transform parent { get; private set; }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        internal IEnumerable<Transform> Children => children;

        public Vector3 eulerAngles { get => euler; set => euler = value; }
        /// <summary>
        /// localEulerAngles gives the same angles as eulerAngles here even under a parent, unlike
        /// Unity, where they are relative to the parent.
        /// </summary>
        public Vector3 localEulerAngles { get => euler; set => euler = value; }
        public Quaternion rotation { get => new Quaternion(euler); set => euler = value.euler; }

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        /// <summary>
        /// Each angle is added to its own Euler angle here, unlike Unity's Rotate, which by default
        /// turns the object about its own axes.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) => euler = new Vector3(euler.x + xAngle, euler.y + yAngle, euler.z + zAngle);

        /// <summary>Turns the position about the axis through point (Rodrigues' formula), and the heading with it.</summary>
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            float length = (float)Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
            float kx = axis.x / length, ky = axis.y / length, kz = axis.z / length;
            float vx = position.x - point.x, vy = position.y - point.y, vz = position.z - point.z;
            float c = (float)Math.Cos(angle * Math.PI / 180), s = (float)Math.Sin(angle * Math.PI / 180);
            float d = (kx * vx + ky * vy + kz * vz) * (1 - c);
            position = new Vector3(point.x + vx * c + (ky * vz - kz * vy) * s + kx * d,
                point.y + vy * c + (kz * vx - kx * vz) * s + ky * d,
                point.z + vz * c + (kx * vy - ky * vx) * s + kz * d);
            // The heading gets the unit axis times the angle added to its Euler angles, unlike
            // Unity, which turns the whole rotation about the axis; the two agree for a vertical
            // axis.
            Rotate(kx * angle, ky * angle, kz * angle);
        }
    }

    public class RectTransform : Transform
    {
    }
}
