// Stand-in for the game engine (it cannot run here): objects, components and the transform
// hierarchy, with the lifetime rules the scripts rely on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;

        public string name { get; set; }

        /// <summary>
        /// A destroyed object compares equal to null, as the scripts' null checks expect.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && destroyed;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Copies the whole hierarchy with every component. References that point inside the
        /// copied hierarchy, also from arrays and lists, point at the copy; arrays and lists are
        /// copied, not shared.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            // The copy keeps the original's name, whereas Unity appends "(Clone)" to the name of
            // the instantiated root.
            GameObject copy = CopyShell(original, map);
            copy.transform.localPosition = original.transform.position;
            foreach (KeyValuePair<object, object> pair in map)
            {
                if (pair.Key is Component component && !(component is Transform))
                {
                    CopyFields(component, pair.Value, map);
                }
            }
            if (copy.activeSelf)
            {
                PlayerLoop.Activate(copy);
            }
            return copy;
        }

        private static GameObject CopyShell(GameObject original, Dictionary<object, object> map)
        {
            var copy = new GameObject(original.name, original.activeSelf);
            copy.tag = original.tag;
            copy.layer = original.layer;
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.eulerAngles = original.transform.eulerAngles;
            foreach (Component component in original.components)
            {
                if (!(component is Transform))
                {
                    map[component] = copy.Attach((Component)Activator.CreateInstance(component.GetType(), true));
                }
            }
            foreach (Transform child in original.transform.children)
            {
                CopyShell(child.gameObject, map).transform.SetParentLocal(copy.transform);
            }
            return copy;
        }

        private static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type type = from.GetType(); type != typeof(Component); type = type.BaseType)
            {
                // Private fields are copied even without SerializeField, and values that are
                // neither arrays nor generic lists (a dictionary, for example) are shared by
                // reference. Unity copies only fields it serializes and leaves the others at their
                // defaults.
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsDefined(typeof(NonSerializedAttribute), false))
                    {
                        field.SetValue(to, Remap(field.GetValue(from), map));
                    }
                }
            }
        }

        private static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null)
            {
                return null;
            }
            if (map.TryGetValue(value, out object copy))
            {
                return copy;
            }
            if (value is Array array)
            {
                var newArray = (Array)array.Clone();
                for (int i = 0; i < newArray.Length; i++)
                {
                    newArray.SetValue(Remap(array.GetValue(i), map), i);
                }
                return newArray;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var newList = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    newList.Add(Remap(item, map));
                }
                return newList;
            }
            return value;
        }

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            // Only game objects are accepted here: a component passed in fails the cast and
            // throws, whereas Unity destroys just that component.
            PlayerLoop.Destroy((GameObject)obj);
        }

        /// <summary>
        /// Empty in this stub, which loads no scenes, whereas Unity moves the object to a scene
        /// that survives scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        private bool active;

        public Transform transform { get; }
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool active)
        {
            this.name = name;
            this.active = active;
            transform = (Transform)Attach(new Transform());
            PlayerLoop.objects.Add(this);
        }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// When a subtree becomes active, all of it counts as active before any Awake runs.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            active = value;
            if (!wasActive && activeInHierarchy)
            {
                PlayerLoop.Activate(this);
            }
            else if (wasActive && !activeInHierarchy)
            {
                PlayerLoop.Deactivate(this);
            }
        }

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                PlayerLoop.behaviours.Add(behaviour);
            }
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Activator.CreateInstance(typeof(T), true);
            Attach(component);
            if (component is MonoBehaviour behaviour && activeInHierarchy)
            {
                PlayerLoop.Wake(behaviour);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found && !component.destroyed)
                {
                    return found;
                }
            }
            return default;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws.
            return PlayerLoop.objects.Find(o => o.tag == tag && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        [NonSerialized] private GameObject owner;

        public GameObject gameObject
        {
            get => owner;
            internal set { owner = value; name = value.name; }
        }

        public Transform transform => owner.transform;

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled != value)
                {
                    isEnabled = value;
                    if (this is MonoBehaviour behaviour)
                    {
                        PlayerLoop.EnabledChanged(behaviour);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Transform with world position = parent's world position + local position times the parent's
    /// scale. Rotation is kept but not applied to children.
    /// </summary>
    public sealed class Transform : Component
    {
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 eulerAngles { get; set; }

        public Vector3 lossyScale => parentTransform is null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.position + Vector3.Scale(localPosition, parentTransform.lossyScale);
            set
            {
                if (parentTransform is null)
                {
                    localPosition = value;
                }
                else
                {
                    Vector3 scale = parentTransform.lossyScale;
                    Vector3 offset = value - parentTransform.position;
                    localPosition = new Vector3(offset.x / scale.x, offset.y / scale.y, offset.z / scale.z);
                }
            }
        }

        /// <summary>
        /// Setting the parent keeps the world position.
        /// </summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                // Only the world position is kept: localScale is left as it is, so the world scale
                // changes with the new parent's scale, whereas Unity adjusts the local values to
                // keep the world position, rotation and scale.
                Vector3 world = position;
                SetParentLocal(value);
                position = world;
            }
        }

        internal void SetParentLocal(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }

        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform Find(string n)
        {
            // Only direct children are matched, by whole name, whereas Unity also accepts a path
            // such as "a/b" that descends through several levels.
            return children.Find(child => child.gameObject.name == n);
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started, enabledSent;
        [NonSerialized] internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return StartCoroutine(routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo method = PlayerLoop.FindMessage(GetType(), methodName);
            return StartCoroutine((IEnumerator)method.Invoke(this, null), methodName);
        }

        private Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + gameObject.name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine(routine, methodName);
            coroutines.Add(coroutine);
            coroutine.Step(this);
            return coroutine;
        }

        public void StopCoroutine(string methodName)
        {
            coroutines.RemoveAll(c => c.methodName == methodName);
        }
    }
}
