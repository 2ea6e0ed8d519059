// Stand-in for the Unity engine's object model (Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour): only the members that src/ calls. There is no Unity here; the objects are plain C#.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool dead;
        internal virtual bool destroyed => dead;
        public virtual string name { get; set; }

        // As in Unity, a destroyed object equals null.
        static bool Alive(Object o) => o is not null && !o.destroyed;
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();

        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent = null) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject clone = source.Clone(position, parent);
            return original is GameObject ? (T)(Object)clone : (T)(Object)clone.components[source.components.IndexOf((Component)(Object)original)];
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public Transform transform { get; private set; }

        public GameObject(string name = "New Game Object", params Type[] components)
        {
            this.name = name;
            scene.Add(this);
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            foreach (Type type in components.Where(t => t != typeof(RectTransform)))
            {
                AddComponent(type);
            }
        }

        public static GameObject Find(string name) => scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        public static GameObject FindGameObjectWithTag(string tag) => scene.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

        /// <summary>
        /// Only the flag changes. Unity would also call OnEnable or OnDisable, and Awake on first
        /// activation.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            // Unity's serializer: public lists and arrays start empty, public strings "".
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (field.FieldType == typeof(string))
                    field.SetValue(component, "");
                else if (field.FieldType.IsArray)
                    field.SetValue(component, Array.CreateInstance(field.FieldType.GetElementType(), 0));
                else if (field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                    field.SetValue(component, Activator.CreateInstance(field.FieldType));
            }
            // Awake runs here even on an inactive object, whereas Unity defers it until the object
            // is first activated.
            Attach(component);
            (component as MonoBehaviour)?.Call("Awake");
            return component;
        }

        /// <summary>Calls the method on each of the object's scripts, private ones included.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
            {
                received |= script.Call(methodName, value);
            }
            if (!received)
            {
                Debug.Log($"SendMessage {methodName} has no receiver!");
            }
        }

        void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        internal GameObject Clone(Vector3 position, Transform parent)
        {
            var clone = new GameObject(name + "(Clone)") { tag = tag, activeSelf = activeSelf };
            clone.components.Clear();
            foreach (Component component in components)
            {
                // MemberwiseClone is shallow and children are not cloned. A script's references to
                // its own object's components still point at the original, whereas Unity remaps
                // them and clones children.
                Component copy = component.Copy();
                if (copy is MonoBehaviour script)
                {
                    script.started = false;
                }
                clone.Attach(copy);
            }
            clone.transform = (Transform)clone.components[0];
            clone.transform.parent = parent;
            clone.transform.position = position;
            foreach (MonoBehaviour script in clone.components.OfType<MonoBehaviour>())
            {
                script.Call("Awake");
            }
            return clone;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal override bool destroyed => gameObject.dead;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        public Transform parent { get; internal set; }
        public Vector3 localPosition { get; set; }

        public Vector3 position
        {
            // Parents' rotation and scale are ignored, unlike in Unity.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            parent = newParent;
            position = world;
        }

        public void Translate(float x, float y, float z) => localPosition += new Vector3(x, y, z);
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Player.StartCoroutine(this, routine);

        internal bool Call(string method, object value = null)
        {
            MethodInfo info = GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            info?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, info.GetParameters().Length == 0 ? null : new[] { value }, null);
            return info != null;
        }
    }

    public sealed class HideInInspector : Attribute
    {
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}
