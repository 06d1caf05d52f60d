// Stand-in for Unity's object model (UnityEngine): Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform and RectTransform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static T Instantiate<T>(T original) where T : Object => Engine.Instantiate(original);

        public static void Destroy(Object obj)
        {
            // A Component passed here throws InvalidCastException, whereas Unity's Destroy removes
            // just that component.
            var g = (GameObject)obj;
            if (g.inScene) Engine.toDestroy.Add(g);
        }

        public static T FindObjectOfType<T>() where T : Component => FindObjectsOfType<T>().FirstOrDefault();

        /// <summary>
        /// Only the first matching component of each active object is returned, whereas Unity
        /// returns every one.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Component =>
            Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).Where(c => c != null).ToArray();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene, destroyed, self = true;
        public string tag = "Untagged";

        public GameObject(string name, params Type[] types) : this(name, true)
        {
            if (types.Contains(typeof(RectTransform))) { components[0] = new RectTransform { gameObject = this }; }
            foreach (var t in types.Where(t => t != typeof(RectTransform))) AddComponent(t);
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            components.Add(new Transform { gameObject = this });
            if (inScene) Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => self;
        public bool activeInHierarchy => self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool active { get => self; set => SetActive(value); }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            self = value;
            if (!was && activeInHierarchy) Engine.Awaken(this);
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour && activeInHierarchy) Engine.Awaken(this);
            return c;
        }

        /// <summary>
        /// A name containing slashes is compared whole, unlike Unity, which reads it as a path.
        /// </summary>
        public static GameObject Find(string name) =>
            Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        internal void SetScene(bool value)
        {
            if (inScene == value) return;
            inScene = value;
            if (value) Engine.objects.Add(this); else Engine.objects.Remove(this);
            foreach (var child in transform.children) child.gameObject.SetScene(value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() where T : class
        {
            var found = GetComponent<T>();
            foreach (var child in transform.children)
                if (found == null && child.gameObject.activeInHierarchy) found = child.GetComponentInChildren<T>();
            return found;
        }

        internal virtual Component Clone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal bool Live => enabled && !gameObject.destroyed && gameObject.inScene && gameObject.activeInHierarchy;

        internal void Send(string message, params object[] args) => Engine.Send(this, message, args);

        internal override Component Clone()
        {
            var c = (MonoBehaviour)base.Clone();
            c.awoken = c.started = false;
            return c;
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(c);
            c.Step();
            return c;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            var c = StartCoroutine((IEnumerator)Engine.Send(this, methodName));
            c.methodName = methodName;
            return c;
        }

        public void StopCoroutine(string methodName) => Engine.coroutines.RemoveAll(c => c.owner == this && c.methodName == methodName);

        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        Vector3 euler;

        public Transform parent
        {
            get => parentTransform;
            // Setting parent keeps localPosition, so the world position moves with the new parent,
            // unlike Unity, whose parent setter keeps the world position.
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                if (value == null) return;
                value.children.Add(this);
                gameObject.SetScene(value.gameObject.inScene);
            }
        }

        public Vector3 position
        {
            // Only the parents' localPositions are added, leaving out their rotation, which Unity
            // applies.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Vector3 eulerAngles
        {
            get => euler;
            set => euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
        }

        public Quaternion rotation
        {
            get => Quaternion.Euler(euler.x, euler.y, euler.z);
            set => eulerAngles = value.eulerAngles;
        }

        public Vector3 forward
        {
            get
            {
                float x = euler.x * Mathf.Deg2Rad, y = euler.y * Mathf.Deg2Rad;
                return new Vector3(Mathf.Sin(y) * Mathf.Cos(x), -Mathf.Sin(x), Mathf.Cos(y) * Mathf.Cos(x));
            }
        }

        public int childCount => children.Count;
        public Transform root => parent == null ? this : parent.root;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Only a direct child's exact name is matched, whereas Unity's Find also takes a
        /// slash-separated path.
        /// </summary>
        public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name);
        public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);

        static float Wrap(float degrees) => ((degrees % 360) + 360) % 360;

        internal override Component Clone()
        {
            var t = (Transform)base.Clone();
            t.children = new List<Transform>();
            t.parentTransform = null;
            return t;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Rect rect => new Rect(0, 0, sizeDelta.x, sizeDelta.y);
    }
}
