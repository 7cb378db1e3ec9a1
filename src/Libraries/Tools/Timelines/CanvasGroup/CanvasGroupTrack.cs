/*
 * Timeline track for canvas group clips, bound to the CanvasGroup their behaviours receive as
 * player data.
 */
using UnityEngine;
using UnityEngine.Timeline;

namespace Rentetor.Tools.Timelines
{
    [TrackColor(255f, 255f, 255f)]
    [TrackClipType(typeof(CanvasGroupClip))]
    [TrackBindingType(typeof(CanvasGroup))]
    public class CanvasGroupTrack : TrackAsset
    {

    }
}
