/*
 * Timeline clip asset that picks one named path from a TransformTranslatorList. It builds a
 * TransformTranslatorBehaviour playable set up with that path, the clip's three easing curves and
 * its invert flag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace Rentetor.Tools.Timelines {
    public class TransformTranslatorClip : PlayableAsset, ITimelineClipAsset {

        private ClipCaps _clipCaps = ClipCaps.All;
        public ClipCaps clipCaps => _clipCaps;

        public bool Invert;
        public bool SmoothLerp;

        [SerializeField] private string _pathName;
        public ExposedReference<TransformTranslatorList> List;

        public AnimationCurve _positionTranslateCurve;
        public AnimationCurve _rotationTranslateCurve;
        public AnimationCurve _localScaleTranslateCurve;

        private TransformTranslatorList _list;
        private PlayableGraph _graph;

        /// <summary>
        /// The list comes from the exposed reference resolved against the graph, so it points at an
        /// object set on the director. If the list cannot be resolved or has no entry under
        /// _pathName, the playable is still returned, but its behaviour has no data and does
        /// nothing on any frame.
        /// </summary>
        public override Playable CreatePlayable(PlayableGraph graph, GameObject owner) {
            ScriptPlayable<TransformTranslatorBehaviour> playable = ScriptPlayable<TransformTranslatorBehaviour>.Create(graph);
            TransformTranslatorBehaviour translatorBehaviour = playable.GetBehaviour();
            TransformTranslatorList list = List.Resolve(graph.GetResolver());

            if (list.IsNotNull()) {
                if (list.Paths.TryGetValue(_pathName, out TransformTranslatorList.Path line)) {
                    translatorBehaviour.SetData(line.From, line.To, line.BezierFrom, line.BezierTo, line.Bezier, line.WorldPositions, _positionTranslateCurve, _rotationTranslateCurve, _localScaleTranslateCurve, Invert, SmoothLerp);
                }
            }

            // Kept so that GetAllKey can list path names; it holds whatever the last
            // CreatePlayable resolved, which may be null.
            _list = list;

            return playable;
        }

        /// <summary>
        /// Returns a new list of the path names, which is empty until a list has been resolved.
        /// </summary>
        private List<string> GetAllKey() {
            List<string> keys = new List<string>();
            if (_list.IsNull()) return keys;

            foreach (string key in _list.Paths.Keys) {
                keys.Add(key);
            }

            return keys;
        }
    }
}
