/*
 * Adds a null-tolerant AnimationCurve evaluation, which the translator behaviour uses for its
 * three easing weights. Also declares a plain struct that groups one rect's size, pivot, position,
 * scales and rotation.
 */
using UnityEngine;

namespace Rentetor.Tools.Timelines {
    internal static class TransformTranslatorExtensions {
        // A clip whose curve was never set eases straight.
        internal static float SafeEvaluate(this AnimationCurve curve, float time) => curve == null ? time : curve.Evaluate(time);
    }

    internal struct RectTranslatorState {
        public Rect Rect;
        public Vector3 Pivot;
        public Vector3 Position;
        public Vector3 LocalScale;
        public Vector3 LossyScale;
        public Quaternion Rotation;
    }
}
