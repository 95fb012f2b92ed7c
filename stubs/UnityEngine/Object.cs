// Stand-in for the Unity engine: objects, components, behaviours and transforms, written from what
// the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

    public class Object {
        internal bool destroyed;
        public string name;

        public static implicit operator bool(Object o) {
            return o != null && !o.destroyed;
        }

        public static void Destroy(Object obj, float t = 0.0f) {
            Engine.destroys.Add((obj, Engine.now + t));
        }

        public static GameObject Instantiate(GameObject original) {
            return Instantiate(original, original.transform.position, original.transform.rotation);
        }

        /// <summary>
        /// Clones the whole hierarchy; fields that point into the original (also in lists and arrays)
        /// point into the clone. The clone wakes if it is active.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
            var map = new Dictionary<object, object>();
            var pairs = new List<(Component, Component)>();
            GameObject clone = Copy(original, null, map, pairs);
            clone.name = original.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            foreach (var (from, to) in pairs) {
                for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType) {
                    // Every instance field, private and non-serialized ones too, is copied onto
                    // the clone, whereas Unity's Instantiate carries over only serialized fields
                    // and leaves the rest at their defaults.
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                        f.SetValue(to, Remap(f.GetValue(from), map));
                    }
                }
                if (from is Behaviour b) {
                    ((Behaviour)to).on = b.on;
                }
            }
            Engine.Sync(clone);
            return clone;
        }

        static GameObject Copy(GameObject from, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs) {
            var go = new GameObject(from.name) { tag = from.tag, layer = from.layer, active = from.active };
            go.transform.SetParent(parent, false);
            go.transform.localPosition = from.transform.localPosition;
            go.transform.localRotation = from.transform.localRotation;
            map[from] = go;
            map[from.transform] = go.transform;
            foreach (Component c in from.components) {
                if (c is Transform) {
                    continue;
                }
                var copy = (Component)Activator.CreateInstance(c.GetType());
                copy.gameObject = go;
                go.components.Add(copy);
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (Transform child in from.transform.children) {
                Copy(child.gameObject, go.transform, map, pairs);
            }
            return go;
        }

        static object Remap(object value, Dictionary<object, object> map) {
            if (value is Array array) {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) {
                    copy.SetValue(Remap(copy.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType) {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) {
                    copy.Add(Remap(item, map));
                }
                return copy;
            }
            return value != null && map.TryGetValue(value, out object mapped) ? mapped : value;
        }
    }

    public class GameObject : Object {
        internal bool active = true;
        internal List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public int layer;
        public Transform transform;

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value) {
            active = value;
            Engine.Sync(this);
        }

        public T GetComponent<T>() {
            foreach (Component c in components) {
                if (c is T found) {
                    return found;
                }
            }
            return default;
        }

        public T AddComponent<T>() where T : Component, new() {
            T c = new T { gameObject = this };
            components.Add(c);
            (c as Behaviour)?.Sync();
            return c;
        }

        public static GameObject Find(string name) {
            // Only whole names are matched here; Unity's GameObject.Find also takes a path with
            // slashes through the hierarchy.
            return Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
        }

        /// <summary>
        /// Calls the method of that name, private ones too, on every script of this object.
        /// </summary>
        public void SendMessage(string methodName, object value = null) {
            // A method name that no script has is passed over silently, while Unity's default
            // SendMessage reports an error when there is no receiver.
            foreach (Component c in components.ToArray()) {
                (c as MonoBehaviour)?.Call(methodName, value);
            }
        }
    }

    public class Component : Object {
        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }

        public string tag { get { return gameObject.tag; } }

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInParent<T>() {
            // Parents are searched whether or not they are active, whereas Unity's
            // GetComponentInParent by default skips components on inactive objects.
            for (Transform t = transform; t != null; t = t.parent) {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) {
                    return found;
                }
            }
            return default;
        }
    }

    public class Behaviour : Component {
        internal bool on = true;
        internal bool awoken;
        internal bool live;
        internal bool started;

        public bool enabled {
            get { return on; }
            set { on = value; Sync(); }
        }

        /// <summary>
        /// Awake once when the object is first active; OnEnable and OnDisable as it goes on and off.
        /// </summary>
        internal void Sync() {
            if (destroyed || Engine.loading) {
                return;
            }
            bool act = gameObject.activeInHierarchy;
            if (act && !awoken) {
                awoken = true;
                Call("Awake");
            }
            if (!act) {
                Engine.routines.RemoveAll(r => r.owner == this);
            }
            if (live != (act && on)) {
                live = act && on;
                Call(live ? "OnEnable" : "OnDisable");
            }
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal object Call(string methodName, object value = null) {
            if (!methods.TryGetValue((GetType(), methodName), out MethodInfo m)) {
                m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[(GetType(), methodName)] = m;
            }
            if (m == null || !(this is MonoBehaviour)) {
                return null;
            }
            return m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
        }
    }

    public class MonoBehaviour : Behaviour {

        /// <summary>
        /// Returns nothing, where Unity's StartCoroutine returns a Coroutine handle.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) {
            var r = new Engine.Routine { owner = this, it = routine };
            Engine.routines.Add(r);
            Engine.Advance(r);
        }

        public void StartCoroutine(string methodName, object value = null) {
            StartCoroutine((IEnumerator)Call(methodName, value));
        }
    }

    public sealed class HideInInspector : Attribute {
    }

    public enum Space { World, Self }

    public class Transform : Component {
        Transform parentTran;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent {
            get { return parentTran; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform p, bool worldPositionStays) {
            Vector3 pos = position;
            Quaternion rot = rotation;
            parentTran?.children.Remove(this);
            parentTran = p;
            p?.children.Add(this);
            if (worldPositionStays) {
                position = pos;
                rotation = rot;
            }
            Engine.Sync(gameObject);
        }

        public Vector3 position {
            get { return parentTran == null ? localPosition : parentTran.position + parentTran.rotation * localPosition; }
            set { localPosition = parentTran == null ? value : Quaternion.Inverse(parentTran.rotation) * (value - parentTran.position); }
        }

        public Quaternion rotation {
            get { return parentTran == null ? localRotation : parentTran.rotation * localRotation; }
            set { localRotation = parentTran == null ? value : Quaternion.Inverse(parentTran.rotation) * value; }
        }

        public void Translate(Vector3 translation, Space relativeTo = Space.Self) {
            position += relativeTo == Space.World ? translation : rotation * translation;
        }

        public void LookAt(Vector3 worldPosition) {
            Vector3 dir = worldPosition - position;
            if (dir.magnitude > 0.0f) {
                dir = dir / dir.magnitude;
                rotation = Quaternion.Euler(new Vector3(-MathF.Asin(dir.y), MathF.Atan2(dir.x, dir.z), 0) * (180.0f / MathF.PI));
            }
        }
    }
}
