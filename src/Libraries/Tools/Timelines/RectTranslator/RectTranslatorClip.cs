/*
 * Timeline clip asset for the rect translator. When a playable is created, it resolves the start
 * and end exposed references through the graph's resolver. It then hands the resolved objects and
 * both curves to the new behaviour.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace Rentetor.Tools.Timelines
{
    public class RectTranslatorClip : PlayableAsset, ITimelineClipAsset
    {
        private ClipCaps _clipCaps = ClipCaps.All;
        public ClipCaps clipCaps => _clipCaps;

        public ExposedReference<RectTransform> startLocation;
        public ExposedReference<RectTransform> endLocation;

        public AnimationCurve PositionTranslateCurve;
        public AnimationCurve RectTranslateCurve;

        public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
        {
            ScriptPlayable<RectTranslatorBehaviour> playable = ScriptPlayable<RectTranslatorBehaviour>.Create(graph);
            RectTranslatorBehaviour rectTranslator = playable.GetBehaviour();

            // Both references are resolved once here, and the behaviour keeps the resolved objects
            // for the playable's lifetime.
            rectTranslator.SetData(startLocation.Resolve(graph.GetResolver()), endLocation.Resolve(graph.GetResolver()), PositionTranslateCurve, RectTranslateCurve);
            return playable;
        }
    }
}
