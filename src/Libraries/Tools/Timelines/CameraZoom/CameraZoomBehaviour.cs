/*
 * Animates a bound camera's orthographic size across a timeline clip. Each frame it takes the
 * clip's normalized progress and lerps between the from and to values set by the clip asset.
 */
using System;
using UnityEngine;
using UnityEngine.Playables;

namespace Rentetor.Tools.Timelines
{
    [Serializable]
    public class CameraZoomBehaviour : PlayableBehaviour
    {
        private float _from = default;
        private float _to = default;
        private Camera _camera = default;

        public double Range { get; private set; } = default;

        public void SetData(float from, float to)
        {
            _from = from;
            _to = to;
        }

        public override void ProcessFrame(Playable playable, FrameData info, object playerData)
        {
            // This is normalized clip progress. At 1.5 s into a 3 s clip it is 0.5, so the size
            // lands midway between from and to. Mathf.Lerp clamps it to 0 to 1.
            Range = playable.GetTime() / playable.GetDuration();

            _camera = (Camera)playerData;

            if (_camera.IsNull())
            {
                return;
            }

            _camera.orthographicSize = Mathf.Lerp(_from, _to, (float)Range);
        }
    }
}
