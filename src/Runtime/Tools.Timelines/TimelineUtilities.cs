/*
 * Static math helpers for the timeline translators. They cover scalar and vector linear
 * interpolation, quadratic and cubic Bézier points and their first derivatives, and routines that
 * blend one RectTransform's size, pivot, position, rotation and scale between a start
 * RectTransform and an end RectTransform. GetBezierVelocity passes a Path's endpoints and control
 * points to the cubic derivative and converts the result into a world-space direction.
 */
using UnityEngine;

namespace Rentetor.Tools.Timelines {
    public static class TimelineUtilities {
        #region UTILITIES MATHS

        internal static float Lerp(float a, float b, float t) => a + (b - a) * t;
        /// <summary>
        /// Gives the same result as a + (b - a) * t for each component. t is not clamped, so t = 2
        /// gives a point as far beyond posB as posB is from posA.
        /// </summary>
        internal static Vector3 Lerp(Vector3 posA, Vector3 posB, float t) {
            Vector3 dir = posB - posA;
            float x = dir.x * t;
            float y = dir.y * t;
            float z = dir.z * t;

            return posA + new Vector3(x, y, z);
        }

        /// <summary>
        /// Does nothing when endRect is null; otherwise startRect must be non-null. Width and
        /// height go through SetSizeWithCurrentAnchors, so source keeps its anchors and only its
        /// size delta changes. With interpolation 1, source takes endRect's size and pivot.
        /// </summary>
        internal static void SynchronizeRect(RectTransform source, RectTransform startRect, RectTransform endRect, float interpolation = 1) {
            if (endRect != null) {
                Rect endRectData = endRect.rect;
                float w = Lerp(startRect.rect.width, endRectData.width, interpolation);
                float h = Lerp(startRect.rect.height, endRectData.height, interpolation);
                Vector3 p = Lerp(startRect.pivot, endRect.pivot, interpolation);

                source.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, w);
                source.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, h);
                source.pivot = p;
            }
        }

        internal static void SynchronizeTransform(RectTransform source, RectTransform rectStart, RectTransform rectEnd, float interpolation = 1) {
            if (rectEnd != null) {
                Vector3 lerpPosition = Lerp(rectStart.position, rectEnd.position, interpolation);
                Quaternion lerpRotation = Quaternion.Lerp(rectStart.rotation, rectEnd.rotation, interpolation);
                // This target scale does not depend on interpolation. Interpolation is applied
                // when it is assigned below, blending from rectStart's local scale toward this
                // value.
                Vector3 lerpScale = new Vector3(
                    CalculScaleOn1Dimension(rectStart.localScale.x, rectStart.lossyScale.x, rectEnd.localScale.x, rectEnd.lossyScale.x),
                    CalculScaleOn1Dimension(rectStart.localScale.y, rectStart.lossyScale.y, rectEnd.localScale.y, rectEnd.lossyScale.y),
                    CalculScaleOn1Dimension(rectStart.localScale.z, rectStart.lossyScale.z, rectEnd.localScale.z, rectEnd.lossyScale.z));

                source.SetPositionAndRotation(lerpPosition, lerpRotation);
                source.localScale = Lerp(rectStart.localScale, lerpScale, interpolation);
            }
        }

        /// <summary>
        /// Returns the local scale that, under a parent scaled like A's parent, reproduces B's
        /// lossy scale. For example, localA 1 and lossyA 2 give 0.5, and localB 1 and lossyB 3 give
        /// 3. Their product is 1.5, and a local 1.5 under a parent scale of 2 gives 3. A zero
        /// lossyA or a zero localB makes its factor 1.
        /// </summary>
        internal static float CalculScaleOn1Dimension(float localA, float lossyA, float localB, float lossyB) {
            float firstMultiplicator = lossyA != 0 ? localA / lossyA : 1;
            float lastMultiplicator = localB != 0 ? lossyB / localB : 1;
            float multiplicator = firstMultiplicator * lastMultiplicator;
            return multiplicator * localB;
        }

        /// <summary>
        /// Bernstein form of the cubic curve. At t = 0.5 the weights are 1/8, 3/8, 3/8 and 1/8, and
        /// t = 0 or t = 1 returns exactly p0 or p3.
        /// </summary>
        internal static Vector3 GetBezierCubic(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t) {
            t = Mathf.Clamp01(t);
            float oneMinusT = 1f - t;
            return oneMinusT * oneMinusT * oneMinusT * p0 +
                3f * oneMinusT * oneMinusT * t * p1 +
                3f * oneMinusT * t * t * p2 +
                t * t * t * p3;
        }

        /// <summary>
        /// Quadratic curve with p1 as its single control point. At t = 0.5 the weights are 1/4, 1/2
        /// and 1/4.
        /// </summary>
        internal static Vector3 GetBezierConical(Vector3 p0, Vector3 p1, Vector3 p2, float t) {
            t = Mathf.Clamp01(t);
            float oneMinusT = 1f - t;
            return oneMinusT * oneMinusT * p0 + 2f * oneMinusT * t * p1 + t * t * p2;
        }

        /// <summary>
        /// Tangent of the cubic curve, not normalized; its length grows with the spacing of the
        /// control points.
        /// </summary>
        internal static Vector3 GetBezierCubicFirstDerivative(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t) {
            t = Mathf.Clamp01(t);
            float oneMinusT = 1f - t;
            return
                3f * oneMinusT * oneMinusT * (p1 - p0) +
                6f * oneMinusT * t * (p2 - p1) +
                3f * t * t * (p3 - p2);
        }

        internal static Vector3 GetBezierConicalFirstDerivative(Vector3 p0, Vector3 p1, Vector3 p2, float t) {
            return 2f * (1f - t) * (p1 - p0) + 2f * t * (p2 - p1);
        }

        /// <summary>
        /// Transforming the derivative as a point and then subtracting transform.position cancels
        /// the translation. What remains is the tangent, rotated and scaled into world space.
        /// </summary>
        internal static Vector3 GetBezierVelocity(TransformTranslatorList.Path line, Transform transform, float t) => transform.TransformPoint(GetBezierCubicFirstDerivative(line.From.Position, line.BezierFrom, line.BezierTo, line.To.Position, t)) - transform.position;

        #endregion
    }
}
