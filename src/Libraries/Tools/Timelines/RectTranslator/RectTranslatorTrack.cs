/*
 * Timeline track for rect translator clips, bound to a RectTransform. While properties are
 * gathered, it registers the bound object's RectTransform with the property collector, so preview
 * changes to it can be reverted. A helper turns the director's binding into a GameObject.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace Rentetor.Tools.Timelines
{

    [TrackColor(0.9882353f, 0.6941177f, 0.6509804f)]
    [TrackClipType(typeof(RectTranslatorClip))]
    [TrackBindingType(typeof(RectTransform))]
    public class RectTranslatorTrack : TrackAsset
    {
        public override void GatherProperties(PlayableDirector director, IPropertyCollector driver)
        {
            base.GatherProperties(director, driver);

            GameObject gameObject = GetGameObjectBinding(director);

            // Nothing is registered when the binding yields no GameObject or the GameObject has no
            // RectTransform.
            if (gameObject.IsNull()
                || !gameObject.TryGetComponent(out RectTransform rectTransform))
            {
                return;
            }

            driver.AddFromComponent(gameObject, rectTransform);
        }

        internal GameObject GetGameObjectBinding(PlayableDirector director)
        {
            if (director == null)
            {
                return null;
            }

            // The binding may be stored as a GameObject or as any Component. Both are mapped to a
            // GameObject, and any other value gives null.
            var trackBinding = director.GetGenericBinding(this);

            GameObject gameObject = trackBinding as GameObject;
            if (gameObject != null)
            {
                return gameObject;
            }

            Component component = trackBinding as Component;

            if (component != null)
            {
                return component.gameObject;
            }

            return null;
        }
    }
}
