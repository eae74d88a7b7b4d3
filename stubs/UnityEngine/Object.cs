// Stands in for Unity's scene objects: Object, GameObject, Component, MonoBehaviour and Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        internal bool destroyed;

        public virtual string name { get; set; }

        static bool Dead(Object o) {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) {
            return ReferenceEquals(a, b) || (Dead(a) && Dead(b));
        }

        public static bool operator !=(Object a, Object b) {
            return !(a == b);
        }

        public override bool Equals(object other) {
            return other is Object o ? this == o : other == null && Dead(this);
        }

        public override int GetHashCode() {
            return base.GetHashCode();
        }

        public static GameObject Instantiate(GameObject original) {
            return Instantiate(original, null, true);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
            GameObject copy = Instantiate(original, null, true);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        /// <summary>
        /// Clones the whole hierarchy; a cloned field that points inside the original points to the
        /// clone's counterpart, and a serializable class value is copied, as Unity's serializer does.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent, bool worldPositionStays) {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, map);
            copy.name = original.name + "(Clone)";
            foreach (var pair in map) {
                if (pair.Key is Component && !(pair.Key is Transform)) {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            copy.transform.SetParent(parent, false);
            if (worldPositionStays) {
                copy.transform.position = original.transform.position;
                copy.transform.rotation = original.transform.rotation;
            }
            foreach (Object clone in map.Values.ToList()) {
                // Awake goes to each cloned behaviour even on an inactive object; Unity holds
                // Awake back until the object is first active.
                if (clone is MonoBehaviour behaviour) {
                    Engine.Send(behaviour, "Awake");
                }
            }
            return copy;
        }

        static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map) {
            var copy = new GameObject(original.name);
            copy.activeSelf = original.activeSelf;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component component in original.components.Skip(1)) {
                map[component] = copy.Attach(component.GetType());
            }
            foreach (Transform child in original.transform.children) {
                CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map) {
            for (Type type = from.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType) {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    if (field.IsNotSerialized || !(field.IsPublic || field.IsDefined(typeof(SerializeField)))) {
                        continue;
                    }
                    object value = field.GetValue(from);
                    if (value is Object o && map.TryGetValue(o, out Object counterpart)) {
                        value = counterpart;
                    } else if (value != null && !(value is Object) && !(value is string) && value.GetType().IsClass && value.GetType().IsSerializable) {
                        // MemberwiseClone copies one level only, so whatever the value holds, such
                        // as a List's inner array, stays shared with the original, while Unity's
                        // serializer copies it through.
                        value = value.GetType().GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
                    }
                    field.SetValue(to, value);
                }
            }
        }

        /// <summary>
        /// Takes effect at the end of the frame, as in Unity.
        /// </summary>
        public static void Destroy(Object obj) {
            if (obj != null) {
                Engine.destroyQueue.Add(obj);
            }
        }

        public static void DestroyImmediate(Object obj) {
            if (obj == null) {
                return;
            }
            if (obj is GameObject go) {
                foreach (Transform child in go.transform.children.ToList()) {
                    DestroyImmediate(child.gameObject);
                }
                // No OnDisable or OnDestroy reaches the components, unlike Unity, which sends them
                // as it destroys.
                foreach (Component component in go.components) {
                    component.destroyed = true;
                }
                go.transform.SetParent(null, false);
                Engine.objects.Remove(go);
            } else if (obj is Component component) {
                component.gameObject.components.Remove(component);
            }
            obj.destroyed = true;
        }
    }

    public sealed class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "New Game Object") {
            this.name = name;
            transform = (Transform)Attach(typeof(Transform));
            Engine.objects.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value) {
            // Only the flag changes: no OnEnable, OnDisable or first Awake is sent, unlike Unity.
            activeSelf = value;
        }

        internal Component Attach(Type type) {
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>
        /// Awake runs as the component is added.
        /// </summary>
        public T AddComponent<T>() where T : Component {
            var component = (T)Attach(typeof(T));
            if (component is MonoBehaviour behaviour) {
                Engine.Send(behaviour, "Awake");
            }
            return component;
        }

        public T GetComponent<T>() where T : Component {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>() where T : Component {
            T found = activeInHierarchy ? GetComponent<T>() : null;
            foreach (Transform child in transform.children) {
                if (found == null) {
                    found = child.gameObject.GetComponentInChildren<T>();
                }
            }
            return found;
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }

        public Transform transform {
            get { return gameObject.transform; }
        }

        public override string name {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() where T : Component {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component {
        internal bool started;

        /// <summary>
        /// Returns nothing, where Unity returns a Coroutine that can be yielded or passed to
        /// StopCoroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) {
            Engine.StartCoroutine(this, routine);
        }
    }

    public class Transform : Component {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform newParent, bool worldPositionStays) {
            Vector3 oldPosition = position;
            Quaternion oldRotation = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays) {
                position = oldPosition;
                rotation = oldRotation;
            }
        }

        /// <summary>
        /// There is no scale, so the parents' scale never enters the world position, as it does in
        /// Unity.
        /// </summary>
        public Vector3 position {
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }

        public Quaternion rotation {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public int childCount {
            get { return children.Count; }
        }

        public Transform GetChild(int index) {
            return children[index];
        }

        public Vector3 forward {
            get { return rotation * Vector3.forward; }
        }

        public Vector3 right {
            get { return rotation * Vector3.right; }
        }
    }
}
