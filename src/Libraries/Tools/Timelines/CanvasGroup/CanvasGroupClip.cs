/*
 * Timeline clip asset for canvas group fades. Each playable is created from a copy of the
 * serialized template behaviour, whose curve and Alpha are edited on the clip.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace Rentetor.Tools.Timelines
{
    public class CanvasGroupClip : PlayableAsset, ITimelineClipAsset
    {
        /// <summary>
        /// Only looping and speed changes are offered to clips of this kind.
        /// </summary>
        private ClipCaps _clipCaps = ClipCaps.Looping | ClipCaps.SpeedMultiplier;
        public ClipCaps clipCaps => _clipCaps;


        [SerializeField]
        private CanvasGroupBehaviour _template = new CanvasGroupBehaviour();
        public CanvasGroupBehaviour Template => _template;

        public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
        {
            return ScriptPlayable<CanvasGroupBehaviour>.Create(graph, _template);
        }
    }
}
