// A stand-in for the Unity engine (UnityEngine), which no registry serves: only the objects, components
// and attributes that Rentetor.Tools.Timelines, its example and its tests call, written from those callers.
// A Transform's parent keeps the child's local values, as SetParent(parent, false) does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    /// <summary>
    /// There is no == overload here, so unlike in the engine a destroyed object never compares
    /// equal to null; with no Destroy either, IsNull is a plain reference check.
    /// </summary>
    public class Object {
        public string name { get; set; }

        // The stand-in has one scene and never unloads it: every object is already kept.
        public static void DontDestroyOnLoad(Object target) { }
    }

    public class GameObject : Object {
        private readonly List<Component> _components = new List<Component>();

        public Transform transform { get; private set; }

        public GameObject(string name) {
            this.name = name;
            AddComponent<Transform>();
        }

        // A RectTransform takes the place of the Transform; a MonoBehaviour is enabled at once.
        public T AddComponent<T>() where T : Component, new() {
            T component = new T { gameObject = this };
            if (component is Transform newTransform) {
                _components.Remove(transform);
                transform = newTransform;
            }
            _components.Add(component);
            if (component is MonoBehaviour behaviour) Engine.Add(behaviour);
            return component;
        }

        public bool TryGetComponent<T>(out T component) {
            component = _components.OfType<T>().FirstOrDefault();
            return component != null;
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public class Behaviour : Component {
        private bool _enabled = true;

        public bool enabled {
            get => _enabled;
            set {
                if (_enabled == value) return;
                _enabled = value;
                Send(value ? "OnEnable" : "OnDisable");
            }
        }

        internal void Send(string message) {
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
        }
    }

    public class MonoBehaviour : Behaviour { }

    public class ScriptableObject : Object {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public class Transform : Component {
        public Transform parent { get; set; }
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position {
            get => TransformPoint(default);
            set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
        }

        public Quaternion rotation {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public void SetPositionAndRotation(Vector3 position, Quaternion rotation) {
            this.position = position;
            this.rotation = rotation;
        }

        public Vector3 TransformPoint(Vector3 point) {
            Vector3 inParent = localPosition + localRotation * Vector3.Scale(localScale, point);
            return parent == null ? inParent : parent.TransformPoint(inParent);
        }

        /// <summary>
        /// Private here, unlike the engine's public InverseTransformPoint.
        /// </summary>
        private Vector3 InverseTransformPoint(Vector3 point) {
            Vector3 inParent = parent == null ? point : parent.InverseTransformPoint(point);
            Vector3 local = Quaternion.Inverse(localRotation) * (inParent - localPosition);
            return new Vector3(local.x / localScale.x, local.y / localScale.y, local.z / localScale.z);
        }
    }

    public class RectTransform : Transform {
        public enum Axis { Horizontal, Vertical }

        private Vector2 _size;

        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        /// <summary>
        /// The size is only what SetSizeWithCurrentAnchors stored; no anchors or parent rect take
        /// part, as they do in the engine.
        /// </summary>
        public Rect rect => new Rect(-pivot.x * _size.x, -pivot.y * _size.y, _size.x, _size.y);

        public void SetSizeWithCurrentAnchors(Axis axis, float size) {
            if (axis == Axis.Horizontal)
                _size.x = size;
            else
                _size.y = size;
        }
    }

    public class Camera : Behaviour {
        /// <summary>
        /// Starts at 0 here, whereas a new engine Camera has an orthographic size of 5.
        /// </summary>
        public float orthographicSize { get; set; }
    }

    public class CanvasGroup : Behaviour {
        public float alpha { get; set; } = 1;
    }

    public interface ISerializationCallbackReceiver {
        void OnBeforeSerialize();
        void OnAfterDeserialize();
    }

    public class SerializeField : Attribute { }

    public class HeaderAttribute : Attribute {
        public HeaderAttribute(string header) { }
    }

    public class CreateAssetMenuAttribute : Attribute {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }
}
