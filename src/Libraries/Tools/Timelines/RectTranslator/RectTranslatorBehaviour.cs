/*
 * Each frame, this passes a bound RectTransform, source and target RectTransforms, and two
 * curve-derived factors to the TimelineUtilities rect and transform synchronization. The clip
 * asset supplies the source, target and curves through SetData before playback. When the clip
 * pauses past its end, or the graph's first root playable is done, both synchronizations run once
 * more with a factor of 1.
 */
using System;
using UnityEngine;
using UnityEngine.Playables;

namespace Rentetor.Tools.Timelines
{
    [Serializable]
    public class RectTranslatorBehaviour : PlayableBehaviour
    {
        /// <summary>
        /// This is the last object bound in ProcessFrame. Until a frame has set it,
        /// ResetSourceRectTransform does nothing.
        /// </summary>
        private RectTransform _rectTransform = null;

        private RectTransform _rectTransformSource = null;
        private RectTransform _rectTransformTarget = null;

        private AnimationCurve _positionTranslateCurve = null;
        private AnimationCurve _rectTranslateCurve = null;

        public double Range { get; private set; } = default;

        /// <summary>
        /// Called from RectTranslatorClip.CreatePlayable with the resolved exposed references and
        /// the clip's two curves.
        /// </summary>
        internal void SetData(RectTransform source, RectTransform target , AnimationCurve positionTranslateCurve, AnimationCurve rectTranslateCurve)
        {
            _rectTransformSource = source;
            _rectTransformTarget = target;
            _positionTranslateCurve = positionTranslateCurve;
            _rectTranslateCurve = rectTranslateCurve;
        }

        /// <summary>
        /// Runs both synchronizations with a fixed factor of 1 instead of curve samples. It uses
        /// the last bound object, not the current binding.
        /// </summary>
        internal void ResetSourceRectTransform()
        {
            if (_rectTransform == null)
            {
                return;
            }

            TimelineUtilities.SynchronizeRect(_rectTransform, _rectTransformSource, _rectTransformTarget, 1f);
            TimelineUtilities.SynchronizeTransform(_rectTransform, _rectTransformSource, _rectTransformTarget, 1f);
        }

        public override void ProcessFrame(Playable playable, FrameData info, object playerData)
        {
            Range = playable.GetTime() / playable.GetDuration();

            _rectTransform = (RectTransform)playerData;

            if (_rectTransform == null)
            {
                return;
            }

            // The two curves are sampled separately, so position and rect can progress at
            // different rates. At 0.25 progress, a linear curve gives 0.25 while an ease-in curve
            // gives less.
            float positionTransitionSpeed = _positionTranslateCurve.Evaluate((float)Range);
            float rectTransitionSpeed = _rectTranslateCurve.Evaluate((float)Range);

            TimelineUtilities.SynchronizeRect(_rectTransform, _rectTransformSource, _rectTransformTarget, rectTransitionSpeed);
            TimelineUtilities.SynchronizeTransform(_rectTransform, _rectTransformSource, _rectTransformTarget, positionTransitionSpeed);

            base.ProcessFrame(playable, info, playerData);
        }

        public override void OnBehaviourPause(Playable playable, FrameData info)
        {
            double duration = playable.GetDuration();
            // Adding the frame delta predicts where playback would land. This tells a pause caused
            // by running off the clip's end apart from a pause mid-clip. For example, with a
            // duration of 2 s, a time of 1.99 s and a delta of 0.02 s, the sum is 2.01, which
            // exceeds the duration.
            double time = playable.GetTime()+ info.deltaTime;

            // The final state is applied when the clip was paused after stepping past its end, or
            // when the graph's first root playable reports done.
            if ((info.effectivePlayState == PlayState.Paused && time > duration)
                || playable.GetGraph().GetRootPlayable(0).IsDone())
            {
                ResetSourceRectTransform();
            }
        }
    }
}
