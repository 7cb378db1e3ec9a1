/*
 * Plays the camera zoom, canvas group and rect translator clips through Host at a chosen fraction
 * of a two-unit duration, then checks what each behaviour wrote on the bound object. Each test
 * builds its own Host, so the director's references and bindings start empty. The rect tests
 * resolve their start and end rects through exposed names set on that director. Besides the frames
 * Host plays, the tests call OnBehaviourPause, OnPlayableDestroy and GatherProperties themselves,
 * as the engine would.
 */
using UnityEngine;
using UnityEngine.Playables;
using Xunit;

namespace Rentetor.Tools.Timelines.Tests {
    public class CameraZoomTests {
        [Fact]
        public void ZoomsHalfwayAtTheMiddleAndSkipsWithoutCamera() {
            Host host = new Host();
            Camera camera = new GameObject("Camera").AddComponent<Camera>();
            CameraZoomClip clip = ScriptableObject.CreateInstance<CameraZoomClip>();
            clip.From = 2;
            clip.To = 6;

            // The expected 4 is 2 + (6 − 2) × 0.5 from the first play. The second play binds
            // nothing, so it passes only if ProcessFrame copes with a missing camera without
            // throwing, and the camera keeps its earlier value.
            host.Play<CameraZoomBehaviour>(clip, camera, 0.5);
            host.Play<CameraZoomBehaviour>(clip, null, 0.5);

            Assert.Equal(4f, camera.orthographicSize, 3);
        }
    }

    public class CanvasGroupTests {
        private static CanvasGroupClip Clip() {
            CanvasGroupClip clip = ScriptableObject.CreateInstance<CanvasGroupClip>();
            // The curve and alpha are set on the clip's Template by name, as the inspector stores
            // them. Linear 0→1 at 0.5 times Alpha 0.5 gives the expected 0.25.
            Engine.SetField(clip.Template, "AlphaCurve", AnimationCurve.Linear(0, 0, 1, 1));
            Engine.SetField(clip.Template, "Alpha", 0.5f);
            return clip;
        }

        [Fact]
        public void AlphaIsTheCurveAtTheRangeTimesAlpha() {
            CanvasGroup group = new GameObject("Canvas").AddComponent<CanvasGroup>();

            new Host().Play<CanvasGroupBehaviour>(Clip(), group, 0.5);

            Assert.Equal(0.25f, group.alpha, 3);
        }

        [Fact]
        public void DestroyPutsBackTheAlphaFromBeforeTheFirstFrame() {
            CanvasGroup group = new GameObject("Canvas").AddComponent<CanvasGroup>();
            // 0.7 is set before the first frame. Frames at 0.5 and 1 then change the alpha, and
            // destroying the playable is expected to restore 0.7, so the value must be taken on
            // the first frame only.
            group.alpha = 0.7f;
            ScriptPlayable<CanvasGroupBehaviour> playable = new Host().Play<CanvasGroupBehaviour>(Clip(), group, 0.5);
            Host.Step(playable, group, 1);

            playable.GetBehaviour().OnPlayableDestroy(playable);

            Assert.Equal(0.7f, group.alpha, 3);
        }
    }

    public class RectTranslatorTests {
        private readonly Host _host = new Host();
        /// <summary>
        /// The panel starts with values matching neither end (10×10, centred pivot, at 9,9,9), so
        /// each assertion shows a value that was written.
        /// </summary>
        private readonly RectTransform _panel = Rect("Panel", 10, 10, new Vector2(0.5f, 0.5f), new Vector3(9, 9, 9), 1);
        private readonly RectTranslatorClip _clip = ScriptableObject.CreateInstance<RectTranslatorClip>();

        public RectTranslatorTests() {
            _host.Director.SetReferenceValue("start", Rect("Start", 100, 50, new Vector2(0, 0), new Vector3(0, 0, 0), 1));
            _host.Director.SetReferenceValue("end", Rect("End", 200, 150, new Vector2(1, 1), new Vector3(40, 80, 0), 2));
            _clip.startLocation.exposedName = "start";
            _clip.endLocation.exposedName = "end";
            _clip.PositionTranslateCurve = AnimationCurve.Linear(0, 0, 1, 1);
            _clip.RectTranslateCurve = AnimationCurve.Linear(0, 0, 1, 0.5f);
        }

        private static RectTransform Rect(string name, float width, float height, Vector2 pivot, Vector3 position, float scale) {
            RectTransform rect = new GameObject(name).AddComponent<RectTransform>();
            rect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);
            rect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);
            rect.pivot = pivot;
            rect.position = position;
            rect.localScale = scale * Vector3.one;
            return rect;
        }

        [Fact]
        public void MiddleLiesBetweenTheTwoRectsAsTheCurvesSay() {
            _host.Play<RectTranslatorBehaviour>(_clip, _panel, 0.5);

            // The curves are read at the normalized 0.5, not at the time 1. The rect curve gives
            // 0.25: width 100 + 100 × 0.25 = 125, height 50 + 100 × 0.25 = 75, pivot 0.25.
            // Position and scale follow the position curve's 0.5: (20, 40, 0) and 1.5.
            Assert.Equal(125f, _panel.rect.width, 3);
            Assert.Equal(75f, _panel.rect.height, 3);
            Host.Near(new Vector3(0.25f, 0.25f, 0), _panel.pivot);
            Host.Near(new Vector3(20, 40, 0), _panel.position);
            Host.Near(new Vector3(1.5f, 1.5f, 1.5f), _panel.localScale);
        }

        [Fact]
        public void PauseLeavesTheObjectAtTheEndOnlyPastTheEndOrWhenTheRootIsDone() {
            ScriptPlayable<RectTranslatorBehaviour> playable = _host.Play<RectTranslatorBehaviour>(_clip, _panel, 0.5);
            RectTranslatorBehaviour behaviour = playable.GetBehaviour();

            // At time 1 of 2, a pause with deltaTime 0.1 keeps the middle pose. With 1.1 the time
            // goes past the end (1 + 1.1 > 2), so the end rect is expected.
            behaviour.OnBehaviourPause(playable, new FrameData { deltaTime = 0.1f, effectivePlayState = PlayState.Paused });
            Host.Near(new Vector3(20, 40, 0), _panel.position);

            behaviour.OnBehaviourPause(playable, new FrameData { deltaTime = 1.1f, effectivePlayState = PlayState.Paused });
            Host.Near(new Vector3(40, 80, 0), _panel.position);
            Assert.Equal(200f, _panel.rect.width, 3);

            // Back at the middle, a pause while still playing also snaps to the end once the
            // playable is done. As the only playable in this Host's graph, it is the graph's root.
            Host.Step(playable, _panel, 0.5);
            playable.SetDone(true);
            behaviour.OnBehaviourPause(playable, new FrameData { effectivePlayState = PlayState.Playing });
            Host.Near(new Vector3(40, 80, 0), _panel.position);
        }

        [Fact]
        public void GatherPropertiesHandsOverTheBoundRectTransformOnly() {
            RectTranslatorTrack track = ScriptableObject.CreateInstance<RectTranslatorTrack>();
            track.GatherProperties(_host.Director, _host);
            // With no binding stored for the track, nothing is gathered. Once the panel is bound,
            // exactly its GameObject and RectTransform are gathered.
            Assert.Empty(_host.Gathered);

            _host.Director.SetGenericBinding(track, _panel);
            track.GatherProperties(_host.Director, _host);
            Assert.Equal((_panel.gameObject, (Component)_panel), Assert.Single(_host.Gathered));
        }
    }
}
