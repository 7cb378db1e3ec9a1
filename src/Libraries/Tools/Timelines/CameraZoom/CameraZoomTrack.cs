/*
 * Timeline track for camera zoom clips, bound to the Camera their behaviours receive as player
 * data.
 */
using UnityEngine;
using UnityEngine.Timeline;

namespace Rentetor.Tools.Timelines
{
    [TrackColor(255f, 255f, 255f)]
    [TrackClipType(typeof(CameraZoomClip))]
    [TrackBindingType(typeof(Camera))]
    public class CameraZoomTrack : TrackAsset
    {

    }
}
