// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform, RectTransform): a plain stand-in, not Unity. Children take their parent's position;
// rotation and scale are not inherited.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        public virtual string name { get { return objectName; } set { objectName = value; } }

        /// <summary>
        /// Copies the whole object tree; fields that point into the tree point into the copy. Awake
        /// runs on the copy, Start before its first Update.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject src = original as GameObject ?? ((Component)(Object)original).gameObject;
            return (T)Host.Copy(src, position, rotation)[original];
        }

        public static void Destroy(Object obj) { Destroy(obj, 0); }

        /// <summary>
        /// Removes a GameObject and its children at the end of the frame, or after t seconds of
        /// scaled time. The scripts destroy only GameObjects.
        /// </summary>
        public static void Destroy(Object obj, float t)
        {
            Host.destroys.Add(((GameObject)obj, Host.time + t));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? ((Component)target).gameObject).kept = true;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform { get; private set; }
        internal List<Component> components = new List<Component>();
        internal bool live = true, kept;

        public GameObject() : this("GameObject") { }

        /// <summary>
        /// A RectTransform among the types makes the object's transform one, as for a UI object.
        /// </summary>
        public GameObject(string name, params System.Type[] types)
        {
            this.name = name;
            transform = System.Array.IndexOf(types, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Host.objects.Add(this);
            foreach (System.Type t in types) {
                if (t != typeof(RectTransform)) AddComponent(t);
            }
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(System.Type type)
        {
            Component c = (Component)System.Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b) Host.Added(b);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) {
                if (c is T t) return t;
            }
            return default(T);
        }

        public bool CompareTag(string tag) { return this.tag == tag; }

        /// <summary>
        /// Finds a live object by name, or by a path such as "Zone1/Crystal" whose parts are its
        /// parents.
        /// </summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.Split('/');
            foreach (GameObject go in Host.objects) {
                Transform t = go.transform;
                int i = parts.Length - 1;
                while (i >= 0 && t != null && t.gameObject.name == parts[i]) { t = t.parent; i--; }
                if (i < 0 && go.live) return go;
            }
            return null;
        }

        /// <summary>
        /// Calls methodName on every script of the object, as a web page's SendMessage does.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray()) {
                if (c is MonoBehaviour b) Host.Call(b, methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public bool CompareTag(string tag) { return gameObject.CompareTag(tag); }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        /// <summary>
        /// Looks at this object first, then its children, depth first.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(transform, found);
            return found.ToArray();
        }

        static void Collect<T>(Transform t, List<T> found)
        {
            foreach (Component c in t.gameObject.components) {
                if (c is T x) found.Add(x);
            }
            foreach (Transform child in t.children) Collect(child, found);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>
        /// Runs the routine up to its first yield now; it goes on in the frame's coroutine step.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = this, routine = routine };
            Host.coroutines.Add(c);
            Host.Step(c);
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.done = true;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double resumeAt;
        internal long frame;
        internal bool done;
    }

    public sealed class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        Transform parentT;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get { return parentT == null ? localPosition : parentT.position + localPosition; }
            set { localPosition = parentT == null ? value : value - parentT.position; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        /// <summary>
        /// Setting the parent keeps the world position.
        /// </summary>
        public Transform parent
        {
            get { return parentT; }
            set
            {
                Vector3 p = position;
                if (parentT != null) parentT.children.Remove(this);
                parentT = value;
                if (value != null) value.children.Add(this);
                position = p;
            }
        }

        public int childCount { get { return children.Count; } }
        public void Translate(Vector3 translation) { position = position + translation; }
        public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public sealed class RangeAttribute : System.Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public sealed class SerializeField : System.Attribute { }
}
