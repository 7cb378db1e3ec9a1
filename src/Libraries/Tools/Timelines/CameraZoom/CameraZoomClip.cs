/*
 * Timeline clip asset that creates a camera zoom playable and copies its serialized From and To
 * values into that playable's behaviour.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace Rentetor.Tools.Timelines
{
    public class CameraZoomClip : PlayableAsset, ITimelineClipAsset
    {
        public ClipCaps clipCaps => ClipCaps.All;
        public float From = 2.647059f;
        public float To = 2.647059f;

        public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
        {
            ScriptPlayable<CameraZoomBehaviour> playable = ScriptPlayable<CameraZoomBehaviour>.Create(graph);
            CameraZoomBehaviour playableBehaviour = playable.GetBehaviour();

            // The values are copied only here. Later edits reach the behaviour only through a new
            // CreatePlayable call.
            playableBehaviour.SetData(From, To);
            return playable;
        }
    }
}
