// A stand-in for the Unity engine's host part, which no registry serves. Engine.Frame() is one frame
// of the player loop: it sends Update to every enabled MonoBehaviour. Engine.SetField(target, name, value)
// sets a [SerializeField] field by its name, as the inspector and a loaded asset do, then sends
// OnAfterDeserialize to a target that receives it. AddComponent and Behaviour.enabled send OnEnable and OnDisable.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
    public static class Engine {
        private static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();

        internal static void Add(MonoBehaviour behaviour) {
            _behaviours.Add(behaviour);
            behaviour.Send("OnEnable");
        }

        public static void Frame() {
            foreach (MonoBehaviour behaviour in _behaviours.ToArray()) {
                if (behaviour.enabled) behaviour.Send("Update");
            }
        }

        public static void SetField(object target, string name, object value) {
            FieldInfo field = null;
            for (Type type = target.GetType(); field == null; type = type.BaseType)
                field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            field.SetValue(target, value);
            (target as ISerializationCallbackReceiver)?.OnAfterDeserialize();
        }
    }
}
