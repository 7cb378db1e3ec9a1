/*
 * Drives a bound CanvasGroup's alpha over a clip. Each frame it samples the alpha curve at
 * normalized progress and scales the result by Alpha. The alpha found on the first processed frame
 * is stored and written back when the playable is destroyed.
 */
using System;
using UnityEngine;
using UnityEngine.Playables;

namespace Rentetor.Tools.Timelines
{
    [Serializable]
    public class CanvasGroupBehaviour : PlayableBehaviour
    {
        [SerializeField]
        private AnimationCurve AlphaCurve;
        [SerializeField]
        private float Alpha;


        private CanvasGroup _canvasGroup = default;
        private float _initAlpha = 0;
        private bool _firstFrame = false;

        public double Range { get; private set; } = default;

        public override void ProcessFrame(Playable playable, FrameData info, object playerData)
        {
            Range = playable.GetTime() / playable.GetDuration();
            _canvasGroup = (CanvasGroup)playerData;

            if (_canvasGroup == null)
            {
                return;
            }

            // The flag keeps the stored value from being overwritten by the clip's own output on
            // later frames. It is cleared on destroy.
            if (!_firstFrame)
            {
                _initAlpha = _canvasGroup.alpha;
                _firstFrame = true;
            }

            // For example, a curve value of 0.5 at half progress with Alpha 0.8 gives alpha 0.4.
            _canvasGroup.alpha = AlphaCurve.Evaluate((float)Range) * Alpha;
        }

        public override void OnPlayableDestroy(Playable playable)
        {
            base.OnPlayableDestroy(playable);

            if (_canvasGroup == null) { return; }

            _canvasGroup.alpha = _initAlpha;
            _firstFrame = false;
        }
    }
}
