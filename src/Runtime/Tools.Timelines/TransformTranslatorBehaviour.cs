/*
 * Per-clip timeline behaviour that moves the bound object along one stored path. The clip gives it
 * the path endpoints, optional Bézier control points and three easing curves through SetData. Each
 * ProcessFrame turns the clip's normalized time into position, rotation and scale weights and
 * blends between the From and To data. It then writes the result to the bound transform and passes
 * the same values to the TransformTranslatorTick, which can reapply them later.
 */
using System;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace Rentetor.Tools.Timelines {
    [Serializable]
    public class TransformTranslatorBehaviour : PlayableBehaviour {

        /// <summary>
        /// Clip time divided by clip duration: about 0 at the clip start and 1 at its end,
        /// recomputed on every frame.
        /// </summary>
        public Double Range { get; private set; }

        private Transform _transform;
        private TransformTranslatorTick _translator;
        private TransformTranslatorList.DataTransform _from;
        private TransformTranslatorList.DataTransform _to;
        private Vector3 _bezierFrom;
        private Vector3 _bezierTo;
        private bool _bezier;
        private bool _worldPosition;
        private bool _invert;
        private bool _smoothness;

        private AnimationCurve _positionTranslateCurve;
        private AnimationCurve _rotationTranslateCurve;
        private AnimationCurve _localScaleTranslateCurve;

        /// <summary>
        /// Must run before playback; until it does, _from and _to are null and ProcessFrame leaves
        /// the transform alone. Any curve may be null, in which case its weight is the raw
        /// normalized time.
        /// </summary>
        internal void SetData(TransformTranslatorList.DataTransform from, TransformTranslatorList.DataTransform to, Vector3 bezierFrom, Vector3 bezierTo, bool bezier, bool worldPosition, AnimationCurve positionTranslateCurve, AnimationCurve rotationTranslateCurve, AnimationCurve localScaleTranslateCurve, bool invert, bool smoothness) {
            _from = from;
            _to = to;
            _bezierFrom = bezierFrom;
            _bezierTo = bezierTo;
            _bezier = bezier;
            _worldPosition = worldPosition;
            _positionTranslateCurve = positionTranslateCurve;
            _rotationTranslateCurve = rotationTranslateCurve;
            _localScaleTranslateCurve = localScaleTranslateCurve;
            _invert = invert;
            _smoothness = smoothness;
        }

        public override void ProcessFrame(Playable playable, FrameData info, object playerData) {
            Range = playable.GetTime() / playable.GetDuration();

            // playerData is the object bound to the track, which the track's binding type makes a
            // TransformTranslatorTick. An object of any other type would make this cast throw.
            _translator = (TransformTranslatorTick)playerData;
            _transform = _translator?.transform;

            if (_transform.IsNull() || _from == null || _to == null) return;

            float lerpPosition;
            float lerpRotation;
            float lerpLocalScale;

            // Invert mirrors each weight, so a curve value of 0.2 becomes 0.8 and the clip runs
            // from the To data back toward From.
            if (_invert) {
                lerpPosition = 1 - _positionTranslateCurve.SafeEvaluate((float)Range);
                lerpRotation = 1 - _rotationTranslateCurve.SafeEvaluate((float)Range);
                lerpLocalScale = 1 - _localScaleTranslateCurve.SafeEvaluate((float)Range);
            } else {
                lerpPosition = _positionTranslateCurve.SafeEvaluate((float)Range);
                lerpRotation = _rotationTranslateCurve.SafeEvaluate((float)Range);
                lerpLocalScale = _localScaleTranslateCurve.SafeEvaluate((float)Range);
            }

            Vector3 position = LerpPosition(lerpPosition);
            Vector3 rotation = LerpRotation(lerpRotation);
            Vector3 localScale = LerpLocalScale(lerpLocalScale);

            Animate(position, rotation, localScale, _worldPosition);
        }

        /// <summary>
        /// Position goes to world or local space as the path chooses, while rotation is always
        /// written as world rotation and scale as local scale.
        /// </summary>
        private void Animate(Vector3 position, Vector3 rotation, Vector3 localScale, bool worldPosition) {
            if (worldPosition)
                _transform.position = position;
            else
                _transform.localPosition = position;

            _transform.rotation = Quaternion.Euler(rotation);
            _transform.localScale = localScale;
            _translator.Set(position, rotation, localScale, worldPosition);
        }

        /// <summary>
        /// Both branches clamp the weight to 0..1, so an easing curve that overshoots does not push
        /// the object past the endpoints. The control points are used in the same space as the
        /// positions.
        /// </summary>
        private Vector3 LerpPosition(float lerp) {
            if (_bezier) return TimelineUtilities.GetBezierCubic(_from.Position, _bezierFrom, _bezierTo, _to.Position, lerp);
            return Vector3.Lerp(_from.Position, _to.Position, lerp);
        }
        /// <summary>
        /// Euler angles are blended one component at a time, so going from 350 to 10 degrees at
        /// weight 0.5 gives 180, turning the long way round.
        /// </summary>
        private Vector3 LerpRotation(float lerp) {
            return Vector3.Lerp(_from.Rotation, _to.Rotation, lerp);
        }
        private Vector3 LerpLocalScale(float lerp) {
            return Vector3.Lerp(_from.LocalScale, _to.LocalScale, lerp);
        }
    }
}
