using UnityEngine;

namespace Rentetor.Tools.Timelines {
    internal struct RectTranslatorState {
        public Rect Rect;
        public Vector3 Pivot;
        public Vector3 Position;
        public Vector3 LocalScale;
        public Vector3 LossyScale;
        public Quaternion Rotation;
    }
}
