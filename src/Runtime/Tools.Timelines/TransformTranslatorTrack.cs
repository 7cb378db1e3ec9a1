/*
 * Timeline track that binds to a TransformTranslatorTick, holds TransformTranslatorClip clips, and
 * registers the bound object's Transform with the editor's property collector.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace Rentetor.Tools.Timelines {
    [TrackColor(255f, 255f, 255f)]
    [TrackBindingType(typeof(TransformTranslatorTick))]
    [TrackClipType(typeof(TransformTranslatorClip))]
    public class TransformTranslatorTrack : TrackAsset {
        /// <summary>
        /// The director may store the binding as a GameObject or as a component on one, and both
        /// resolve to the GameObject. Anything else, or no binding at all, gives null.
        /// </summary>
        internal GameObject GetGameObjectBinding(PlayableDirector director) {
            if (director == null)
                return null;

            var obj = director.GetGenericBinding(this);
            var gameObject = obj as GameObject;
            if (gameObject != null)
                return gameObject;
            var component = obj as Component;
            if (component != null)
                return component.gameObject;
            return null;
        }

        /// <summary>
        /// Reporting the Transform lets Timeline preview record it and restore the object's pose
        /// when preview ends, since the clips write to it directly.
        /// </summary>
        public override void GatherProperties(PlayableDirector director, IPropertyCollector driver) {
            base.GatherProperties(director, driver);

            GameObject go = GetGameObjectBinding(director);
            // Stops here when the track has no usable binding.
            if (go.IsNull() || !go.TryGetComponent(out Transform transform)) return;
            driver.AddFromComponent(go, transform);
        }
    }
}
