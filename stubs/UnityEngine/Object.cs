// Stand-in for the Unity engine, not Unity itself: objects, components and the transform
// hierarchy, with only the members that this project calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static void Destroy(Object obj, float t = 0)
        {
            StandIn.Destroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            StandIn.DestroyNow(obj);
        }

        /// <summary>
        /// Prefabs here are blank placeholders, so the clone takes the name and the placeholder
        /// flag; it keeps its local transform under the new parent.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            // Unity's Instantiate copies every component and child of the original; this clone
            // starts with only its Transform, and a placeholder grows the rest when asked.
            GameObject clone = new GameObject(original.name + "(Clone)");
            clone.placeholder = original.placeholder;
            clone.transform.SetParent(parent, false);
            return clone;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return StandIn.objects.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components).OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Does nothing here, while in Unity it keeps the object alive through scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        static bool Alive(Object o)
        {
            return (object)o != null && !o.destroyed;
        }

        // As in Unity, a destroyed object equals null.
        public static bool operator ==(Object a, Object b)
        {
            return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return Alive(o);
        }

        public override bool Equals(object other)
        {
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        /// <summary>A blank stand-in for art that is not here: it grows what is asked of it.</summary>
        internal bool placeholder;
        bool active = true;

        public GameObject(string name = "New Game Object") : this(name, false)
        {
            StandIn.objects.Add(this);
        }

        // An asset: not in the scene.
        internal GameObject(string name, bool placeholder)
        {
            this.name = name;
            this.placeholder = placeholder;
            transform = new Transform { gameObject = this };
            components.Add(transform);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            StandIn.Refresh(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            StandIn.Refresh(this);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            // Unity returns null when no component matches; here only a non-placeholder object
            // does.
            return Grow<T>();
        }

        public T GetComponentInChildren<T>()
        {
            T found = GetComponentsInChildren<T>().FirstOrDefault();
            return found != null ? found : Grow<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return Tree(includeInactive).SelectMany(o => o.components.OfType<T>()).ToArray();
        }

        // A placeholder answers with the component the prefab would have held.
        T Grow<T>()
        {
            bool grows = placeholder && typeof(Component).IsAssignableFrom(typeof(T)) && !typeof(T).IsAbstract;
            return grows ? (T)(object)AddComponent(typeof(T)) : default(T);
        }

        /// <summary>Calls the method on every component that has it; an error when none has.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                received |= StandIn.Call(c, methodName, value);
            }
            if (!received)
            {
                Console.WriteLine($"SendMessage {methodName} has no receiver!");
            }
        }

        internal IEnumerable<GameObject> Tree(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                yield break;
            }
            yield return this;
            foreach (Transform child in transform.children.ToArray())
            {
                foreach (GameObject o in child.gameObject.Tree(includeInactive))
                {
                    yield return o;
                }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public void SendMessage(string methodName, object value = null)
        {
            gameObject.SendMessage(methodName, value);
        }
    }

    /// <summary>Position = parent position + parent scale x local position; no rotation.</summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent => _parent;

        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, localPosition);
            set => localPosition = _parent == null ? value : Vector3.Divide(value - _parent.position, _parent.lossyScale);
        }

        internal Vector3 lossyScale => _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);

        public int childCount => children.Count;
        /// <summary>
        /// Always a zero matrix here; Unity builds it from the transform's position, rotation and
        /// scale.
        /// </summary>
        public Matrix4x4 localToWorldMatrix => new Matrix4x4();

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 world = position;
            Vector3 scale = lossyScale;
            _parent?.children.Remove(this);
            _parent = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
            {
                position = world;
                localScale = newParent == null ? scale : Vector3.Divide(scale, newParent.lossyScale);
            }
            StandIn.Refresh(gameObject);
        }

        /// <summary>A direct child by name; a placeholder grows a blank one when it has none.</summary>
        public Transform Find(string childName)
        {
            // Unity's Find also takes a path such as "parent/child"; here only a direct child
            // whose name matches exactly is found.
            Transform found = children.FirstOrDefault(c => c.name == childName);
            if (found != null || !gameObject.placeholder)
            {
                return found;
            }
            GameObject grown = new GameObject(childName);
            grown.placeholder = true;
            grown.transform.SetParent(this, false);
            return grown.transform;
        }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;

        public bool enabled
        {
            get => _enabled;
            set
            {
                _enabled = value;
                StandIn.Refresh(gameObject);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool on;
        internal bool started;

        /// <summary>
        /// Unity returns a Coroutine that StopCoroutine accepts; here nothing is returned.
        /// </summary>
        public void StartCoroutine(System.Collections.IEnumerator routine)
        {
            StandIn.StartCoroutine(this, routine);
        }
    }
}
