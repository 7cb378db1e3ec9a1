// A stand-in for Unity's Timeline package (UnityEngine.Timeline), which no registry serves: only the
// members that Rentetor.Tools.Timelines calls, written from those callers.
using System;
using UnityEngine.Playables;

namespace UnityEngine.Timeline {
    [Flags]
    public enum ClipCaps { None = 0, Looping = 1, SpeedMultiplier = 2, All = ~None }

    public interface ITimelineClipAsset {
        ClipCaps clipCaps { get; }
    }

    public interface IPropertyCollector {
        void AddFromComponent(GameObject obj, Component component);
    }

    public abstract class TrackAsset : ScriptableObject {
        /// <summary>
        /// Empty here; Unity's gathers from clips that implement IPropertyPreview.
        /// </summary>
        public virtual void GatherProperties(PlayableDirector director, IPropertyCollector driver) { }
    }

    public class TrackColorAttribute : Attribute {
        public TrackColorAttribute(float r, float g, float b) { }
    }

    public class TrackClipTypeAttribute : Attribute {
        public TrackClipTypeAttribute(Type clipClass) { }
    }

    public class TrackBindingTypeAttribute : Attribute {
        public TrackBindingTypeAttribute(Type type) { }
    }
}
