// Plays one clip of each Rentetor timeline track on the Unity stand-in (stubs/UnityEngine), doing the
// host's part as the engine does: it makes the scene, creates each clip's playable, steps its time and
// calls its behaviour with the object that the director binds to the track.
using System;
using System.Collections.Generic;
using System.Globalization;
using Rentetor.Tools.Timelines;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

// String interpolation below formats numbers with the current culture (the Vector3 and Vector2
// ToString methods fix their own culture), so setting it here keeps the decimal point a dot on any
// machine.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
// Clip length in seconds that Play sets on every playable it creates.
const double Duration = 2;

PlayableDirector director = new GameObject("Director").AddComponent<PlayableDirector>();
PlayableGraph graph = PlayableGraph.Create();
// Makes the director the graph's exposed-reference table, so names that clips refer to ("start",
// "end" and "list", set with SetReferenceValue below) can be resolved through the graph.
graph.SetResolver(director);

// CameraZoom: the camera's orthographic size goes from From to To.
Camera camera = new GameObject("Camera").AddComponent<Camera>();
CameraZoomTrack zoomTrack = ScriptableObject.CreateInstance<CameraZoomTrack>();
// Play passes this binding to ProcessFrame as its player data, and that is how the behaviour
// reaches the camera.
director.SetGenericBinding(zoomTrack, camera);
CameraZoomClip zoomClip = ScriptableObject.CreateInstance<CameraZoomClip>();
zoomClip.From = 5;
zoomClip.To = 10;
Play<CameraZoomBehaviour>("CameraZoom 5 -> 10", zoomClip, zoomTrack, () => $"orthographicSize {camera.orthographicSize:0.000}");

// CanvasGroup: the group's alpha is AlphaCurve at the clip's range times Alpha.
CanvasGroup group = new GameObject("Canvas").AddComponent<CanvasGroup>();
CanvasGroupTrack fadeTrack = ScriptableObject.CreateInstance<CanvasGroupTrack>();
director.SetGenericBinding(fadeTrack, group);
CanvasGroupClip fadeClip = ScriptableObject.CreateInstance<CanvasGroupClip>();
Engine.SetField(fadeClip.Template, "AlphaCurve", AnimationCurve.Linear(0, 0, 1, 1));
Engine.SetField(fadeClip.Template, "Alpha", 0.8f);
// The group's alpha starts at 1, CanvasGroup's default, which is the value the title's "alpha 1
// before" names; it is printed again after OnPlayableDestroy.
Playable fade = Play<CanvasGroupBehaviour>("CanvasGroup linear curve, Alpha 0.8, alpha 1 before", fadeClip, fadeTrack, () => $"alpha {group.alpha:0.000}");
((ScriptPlayable<CanvasGroupBehaviour>)fade).GetBehaviour().OnPlayableDestroy(fade);
Console.WriteLine($"  destroyed: alpha {group.alpha:0.000}");

// RectTranslator: size and pivot follow RectTranslateCurve, position, rotation and scale PositionTranslateCurve.
RectTransform MakeRect(string name, float width, float height, Vector2 pivot, Vector3 position, Vector3 rotation, float scale) {
    RectTransform rect = new GameObject(name).AddComponent<RectTransform>();
    rect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);
    rect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);
    rect.pivot = pivot;
    rect.SetPositionAndRotation(position, Quaternion.Euler(rotation));
    rect.localScale = scale * Vector3.one;
    return rect;
}
// The panel starts at 10 x 10 at (9, 9, 9), unlike both Start and End, so the t=0 line shows
// whether the first frame overwrites it.
RectTransform panel = MakeRect("Panel", 10, 10, new Vector2(0.5f, 0.5f), new Vector3(9, 9, 9), default, 1);
director.SetReferenceValue("start", MakeRect("Start", 100, 50, new Vector2(0, 0), new Vector3(0, 0, 0), default, 1));
// End differs from Start in every printed value: 200 x 150 against 100 x 50, pivot (1, 1) against
// (0, 0), position (40, 80, 0), 90 degrees about Z, and scale 2.
director.SetReferenceValue("end", MakeRect("End", 200, 150, new Vector2(1, 1), new Vector3(40, 80, 0), new Vector3(0, 0, 90), 2));
RectTranslatorTrack rectTrack = ScriptableObject.CreateInstance<RectTranslatorTrack>();
director.SetGenericBinding(rectTrack, panel);
RectTranslatorClip rectClip = ScriptableObject.CreateInstance<RectTranslatorClip>();
rectClip.startLocation.exposedName = "start";
rectClip.endLocation.exposedName = "end";
rectClip.PositionTranslateCurve = AnimationCurve.Linear(0, 0, 1, 1);
// Two keys with zero tangents reduce the Hermite form in AnimationCurve.Evaluate to 3s² − 2s³, so
// 0.25 gives 0.15625 and 0.5 gives 0.5. The Linear curve above has slope-1 tangents and returns s
// itself.
rectClip.RectTranslateCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
Func<string> panelValues = () => $"size {panel.rect.width:0.00} x {panel.rect.height:0.00}, pivot {panel.pivot}, position {panel.position}, rotation {panel.rotation.eulerAngles}, scale {panel.localScale}";
Playable move = Play<RectTranslatorBehaviour>("RectTranslator Start -> End, linear position, eased rect", rectClip, rectTrack, panelValues);
((ScriptPlayable<RectTranslatorBehaviour>)move).GetBehaviour().OnBehaviourPause(move, new FrameData { deltaTime = 1 / 60f, effectivePlayState = PlayState.Paused });
// The playable's time is still 2, the last step's time, when OnBehaviourPause runs with a Paused
// play state.
Console.WriteLine($"  paused past the end: {panelValues()}");

// TransformTranslator: the tick's object follows the bezier path "arc" of a TransformTranslatorList.
TransformTranslatorList.Path arc = new TransformTranslatorList.Path {
    From = new TransformTranslatorList.DataTransform(),
    To = new TransformTranslatorList.DataTransform { Position = new Vector3(4, 0, 0), Rotation = new Vector3(0, 90, 0), LocalScale = 2 * Vector3.one },
    BezierFrom = new Vector3(0, 4, 0),
    BezierTo = new Vector3(4, 4, 0),
};
Engine.SetField(arc, "_curve", true);
TransformTranslatorList list = ScriptableObject.CreateInstance<TransformTranslatorList>();
TransformTranslatorList.SerializedPathDictionary paths = new TransformTranslatorList.SerializedPathDictionary();
Engine.SetField(paths, "_pairs", new List<TransformTranslatorList.NameLinePair> { new TransformTranslatorList.NameLinePair { Key = "arc", Value = arc } });
Engine.SetField(list, "_paths", paths);
director.SetReferenceValue("list", list);
TransformTranslatorTick tick = new GameObject("Mover").AddComponent<TransformTranslatorTick>();
Engine.SetField(tick, "_enable", true);
TransformTranslatorTrack pathTrack = ScriptableObject.CreateInstance<TransformTranslatorTrack>();
director.SetGenericBinding(pathTrack, tick);
TransformTranslatorClip pathClip = ScriptableObject.CreateInstance<TransformTranslatorClip>();
Engine.SetField(pathClip, "_pathName", "arc");
// Resolves through the director, which holds list under the name "list".
pathClip.List.exposedName = "list";
Func<string> moverValues = () => $"position {tick.transform.position}, rotation {tick.transform.rotation.eulerAngles}, scale {tick.transform.localScale}";
Play<TransformTranslatorBehaviour>("TransformTranslator bezier path arc (0,0,0) -> (4,0,0) through (0,4,0) and (4,4,0)", pathClip, pathTrack, moverValues);

Console.WriteLine("GatherProperties");
rectTrack.GatherProperties(director, new PrintingCollector());
pathTrack.GatherProperties(director, new PrintingCollector());

// Moves the mover outside any clip, so the line after Engine.Frame shows whether one frame's
// updates move it again.
tick.transform.position = default;
Console.WriteLine($"Mover moved to the origin: {moverValues()}");
Engine.Frame();
Console.WriteLine($"  after one frame: {moverValues()}");

// T must be the behaviour type of the playable the clip creates, or the cast to ScriptPlayable<T>
// fails. The director's GameObject is passed as the playable's owner.
Playable Play<T>(string title, PlayableAsset clip, TrackAsset track, Func<string> values) where T : PlayableBehaviour, new() {
    Console.WriteLine(title);
    ScriptPlayable<T> playable = (ScriptPlayable<T>)clip.CreatePlayable(graph, director.gameObject);
    playable.SetDuration(Duration);
    // step runs from 0 to 4 inclusive, so with Duration 2 the times are 0, 0.5, 1, 1.5 and 2, and
    // both ends of the clip are sampled.
    for (int step = 0; step <= 4; step++) {
        playable.SetTime(Duration * step / 4);
        // Each step gets a fresh FrameData that sets only effectivePlayState, so deltaTime and the
        // other fields stay at their defaults; the track's bound object is passed as player data.
        playable.GetBehaviour().ProcessFrame(playable, new FrameData { effectivePlayState = PlayState.Playing }, director.GetGenericBinding(track));
        Console.WriteLine($"  t={playable.GetTime():0.00}: {values()}");
    }
    return playable;
}

/// <summary>
/// Prints the object's name and the component's type for each AddFromComponent call, so the
/// GatherProperties output lists what each track reports.
/// </summary>
class PrintingCollector : IPropertyCollector {
    public void AddFromComponent(GameObject obj, Component component) => Console.WriteLine($"  {obj.name}: {component.GetType().Name}");
}
