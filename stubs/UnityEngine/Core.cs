// Stands in for the Unity engine: objects, the transform hierarchy, components and the frame loop
// that calls scripts' Awake, Start, Update, LateUpdate and FixedUpdate by name, as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public class Object
    {
        [NonSerialized] private string objectName;
        [NonSerialized] internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        // As in Unity, a destroyed object compares equal to null.
        private static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        // An asset that is not a GameObject or Component (material, mesh) copies itself.
        internal virtual Object CloneObject() => (Object)MemberwiseClone();

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null, true);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Instantiate(original, parent, false);

        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                // The memberwise copy keeps the original's name, whereas Unity's Instantiate adds
                // (Clone) to the name of any object it copies.
                return (T)original.CloneObject();
            }
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyHierarchy(source, null, map);
            foreach (var pair in map)
            {
                CopySerializedFields(pair.Key, pair.Value, map);
            }
            copy.name = source.name + "(Clone)";
            if (parent != null)
            {
                copy.transform.SetParent(parent, instantiateInWorldSpace);
            }
            else
            {
                copy.transform.position = source.transform.position;
                copy.transform.rotation = source.transform.rotation;
            }
            copy.WakeUp();
            return (T)map[original];
        }

        private static GameObject CopyHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag };
            copy.activeSelf = source.activeSelf;
            copy.transform.Attach(parent);
            map[source] = copy;
            foreach (Component component in source.components)
            {
                Component twin = component is Transform ? copy.transform : copy.Add(component.GetType(), false);
                map[component] = twin;
            }
            for (int i = 0; i < source.transform.childCount; i++)
            {
                CopyHierarchy(source.transform.GetChild(i).gameObject, copy.transform, map);
            }
            return copy;
        }

        // Scripts copy their public and [SerializeField] fields, engine components all their state;
        // references into the copied hierarchy point at the copies.
        private static void CopySerializedFields(Object source, Object target, Dictionary<Object, Object> map)
        {
            if (source is GameObject) return;
            for (Type type = source.GetType(); type != typeof(Component); type = type.BaseType)
            {
                bool engine = type.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (Serialized(field, engine) && TryCopyValue(field.GetValue(source), map, out object value))
                    {
                        field.SetValue(target, value);
                    }
                }
            }
        }

        private static bool Serialized(FieldInfo field, bool engine) =>
            !field.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(field.FieldType)
            && (engine || ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && !field.IsInitOnly));

        private static bool TryCopyValue(object value, Dictionary<Object, Object> map, out object copy)
        {
            copy = value;
            if (value == null || value is string || value.GetType().IsValueType) return true;
            if (value is Object unityObject)
            {
                copy = map.TryGetValue(unityObject, out Object twin) ? twin : unityObject;
                return true;
            }
            Type type = value.GetType();
            if (value is Array array)
            {
                Array copied = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    TryCopyValue(array.GetValue(i), map, out object element);
                    copied.SetValue(element, i);
                }
                copy = copied;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    TryCopyValue(item, map, out object element);
                    list.Add(element);
                }
                copy = list;
                return true;
            }
            if (!type.IsSerializable) return false;
            copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            bool engine = type.Assembly == typeof(Object).Assembly;
            foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (Serialized(field, engine) && TryCopyValue(field.GetValue(value), map, out object fieldValue))
                {
                    field.SetValue(copy, fieldValue);
                }
            }
            return true;
        }

        // Destroys at the end of the current frame.
        public static void Destroy(Object obj)
        {
            // An asset that is neither a GameObject nor a component is marked destroyed at once
            // here, while Unity delays every Destroy until after the current frame's update loop.
            if (obj is GameObject || obj is Component) Host.pendingDestroy.Add(obj);
            else if (!ReferenceEquals(obj, null)) obj.destroyed = true;
        }

        /// <summary>
        /// A Transform passed here, or to Destroy, is silently left alone, whereas Unity refuses
        /// with an error message that a Transform cannot be destroyed.
        /// </summary>
        public static void DestroyImmediate(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                gameObject.Remove();
            }
            else if (obj is Component component && !(obj is Transform))
            {
                component.gameObject.components.Remove(component);
                component.destroyed = true;
            }
            else if (!ReferenceEquals(obj, null) && !(obj is Transform))
            {
                obj.destroyed = true;
            }
        }

        public static T FindObjectOfType<T>() where T : Object =>
            Host.scene.Where(go => go.activeInHierarchy).SelectMany(go => go.components).OfType<T>().FirstOrDefault();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = (Transform)Add(typeof(Transform), false);
            Host.scene.Add(this);
        }

        public Transform transform { get; }
        /// <summary>
        /// Any string is accepted as a tag here; Unity throws when a tag that is not defined in the
        /// project is set.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => !destroyed && !isAsset && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            WakeUp();
        }

        // Runs Awake once on each script of this hierarchy that is now active.
        internal void WakeUp()
        {
            if (!activeInHierarchy) return;
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                Host.Awake(behaviour);
            }
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.WakeUp();
            }
        }

        internal Component Add(Type type, bool wake)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            if (wake && component is MonoBehaviour behaviour && activeInHierarchy) Host.Awake(behaviour);
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)Add(typeof(T), true);

        public Component AddComponent(Type type) => Add(type, true);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        private void Collect<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeSelf) return;
            found.AddRange(components.OfType<T>());
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.Collect(found, includeInactive);
            }
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws a
        /// UnityException for it.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            Host.scene.FirstOrDefault(go => go.tag == tag && go.activeInHierarchy);

        internal void Remove()
        {
            while (transform.childCount > 0)
            {
                transform.GetChild(transform.childCount - 1).gameObject.Remove();
            }
            transform.Attach(null);
            foreach (Component component in components) component.destroyed = true;
            destroyed = true;
            Host.scene.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);

        // A component's shared asset, copied for it alone the first time it asks for its own.
        internal static T Own<T>(ref T shared, ref bool owns) where T : Object
        {
            if (!owns && shared != null) shared = Instantiate(shared);
            owns = true;
            return shared;
        }
    }

    public class Transform : Component
    {
        [NonSerialized] private Transform parentTransform;
        [NonSerialized] private readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get => parentTransform; set => SetParent(value, true); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        internal void Attach(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }

        public void SetParent(Transform newParent) => SetParent(newParent, true);

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 worldPosition = position, worldScale = lossyScale;
            Quaternion worldRotation = rotation;
            Attach(newParent);
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                Vector3 parentScale = newParent == null ? Vector3.one : newParent.lossyScale;
                localScale = new Vector3(worldScale.x / parentScale.x, worldScale.y / parentScale.y, worldScale.z / parentScale.z);
            }
            gameObject.WakeUp();
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.TransformPoint(localPosition);
            set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;
        public Vector3 right => rotation * Vector3.right;

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 inParent = localPosition + localRotation * Vector3.Scale(localScale, point);
            return parent == null ? inParent : parent.TransformPoint(inParent);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 inParent = parent == null ? point : parent.InverseTransformPoint(point);
            Vector3 local = Quaternion.Inverse(localRotation) * (inParent - localPosition);
            return new Vector3(local.x / localScale.x, local.y / localScale.y, local.z / localScale.z);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        // Prefabs are those the host registered; other assets are files in the Resources folder
        // beside the program.
        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(TextAsset))
            {
                string folder = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");
                string file = System.IO.Directory.Exists(folder) ? System.IO.Directory.GetFiles(folder, path + ".*").FirstOrDefault() : null;
                return file == null ? null : new TextAsset(System.IO.File.ReadAllText(file)) as T;
            }
            // A component type asked for by a prefab's path gives null here, because the
            // registered GameObject is not a T; Unity returns that component from the prefab's
            // root instead.
            return prefabs.TryGetValue(path, out GameObject prefab) ? prefab as T : null;
        }
    }

    /// <summary>
    /// The host's side of the engine: steps frames, registers prefabs and clears the engine's state.
    /// </summary>
    public static class Host
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        // The file that keeps PlayerPrefs between runs; with none named they stay in memory.
        public static string playerPrefsPath { get => PlayerPrefs.path; set => PlayerPrefs.Open(value); }

        // A registered prefab is an asset: it leaves the scene, is never updated and is not found.
        public static void RegisterPrefab(GameObject prefab)
        {
            scene.RemoveAll(go => IsUnder(go.transform, prefab.transform));
            prefab.isAsset = true;
            Resources.prefabs[prefab.name] = prefab;
        }

        private static bool IsUnder(Transform transform, Transform root) =>
            transform == root || (transform.parent != null && IsUnder(transform.parent, root));

        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            List<MonoBehaviour> behaviours = scene.SelectMany(go => go.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(Runs).Where(b => !b.started).ToList())
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            // FixedUpdate runs exactly once per Step, with the step's own deltaTime; Unity runs it
            // on a fixed timestep, zero or more times per frame.
            foreach (string message in new[] { "FixedUpdate", "Update", "LateUpdate" })
            {
                foreach (MonoBehaviour behaviour in behaviours)
                {
                    if (Runs(behaviour) && behaviour.started) Send(behaviour, message);
                }
            }
            foreach (Object obj in pendingDestroy.ToList()) Object.DestroyImmediate(obj);
            pendingDestroy.Clear();
        }

        private static bool Runs(MonoBehaviour behaviour) =>
            !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;

        internal static void Awake(MonoBehaviour behaviour)
        {
            if (behaviour.awoken) return;
            behaviour.awoken = true;
            Send(behaviour, "Awake");
        }

        /// <summary>
        /// Only the messages that Step and Awake name reach scripts here, so OnEnable, OnDisable,
        /// OnDestroy and the other Unity messages are never sent, not even by SetActive, enabled or
        /// Destroy.
        /// </summary>
        private static void Send(MonoBehaviour behaviour, string message)
        {
            Type type = behaviour.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                messages[(type, message)] = method;
            }
            try
            {
                method?.Invoke(behaviour, null);
            }
            catch (TargetInvocationException exception)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(exception.InnerException).Throw();
            }
        }

        /// <summary>
        /// Clears the engine's static state: scene, prefabs, saved preferences, input, time and
        /// sent analytics events.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in scene.ToList()) go.destroyed = true;
            scene.Clear();
            pendingDestroy.Clear();
            Resources.prefabs.Clear();
            PlayerPrefs.DeleteAll();
            Input.Reset();
            Time.time = 0;
            Analytics.Analytics.sentEvents.Clear();
        }
    }
}
