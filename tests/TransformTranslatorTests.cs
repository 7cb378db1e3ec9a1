/*
 * Drives the transform translator clip against a TransformTranslatorList built as a loaded asset
 * would be. Paths are written into private fields by name with Engine.SetField, which then fires
 * OnAfterDeserialize, and the list is handed to the director under the exposed name "list". Each
 * test gets a fresh Host, Mover and clip, then picks a path by name before playing it. Further
 * tests cover the TransformTranslatorTick reapplying the pose in Engine.Frame, the static Tick
 * registry, and the list's dictionary round trip through serialization.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Path = Rentetor.Tools.Timelines.TransformTranslatorList.Path;
using DataTransform = Rentetor.Tools.Timelines.TransformTranslatorList.DataTransform;

namespace Rentetor.Tools.Timelines.Tests {
    public class TransformTranslatorTests {
        private readonly Host _host = new Host();
        private readonly TransformTranslatorTick _tick = new GameObject("Mover").AddComponent<TransformTranslatorTick>();
        private readonly TransformTranslatorClip _clip = ScriptableObject.CreateInstance<TransformTranslatorClip>();

        public TransformTranslatorTests() {
            Path straight = Path(false, false);
            Path world = Path(false, true);
            Path bezier = Path(true, false);
            _host.Director.SetReferenceValue("list", List(("straight", straight), ("world", world), ("bezier", bezier)));
            _clip.List.exposedName = "list";
        }

        /// <summary>
        /// Every path runs to (4, 0, 0), turned 90° about y and scaled 2, with control points (0,
        /// 4, 0) and (4, 4, 0). The flags choose a Bézier or a straight line, and world or local
        /// positions.
        /// </summary>
        internal static Path Path(bool bezier, bool worldPositions) {
            Path path = new Path {
                From = new DataTransform(),
                To = new DataTransform { Position = new Vector3(4, 0, 0), Rotation = new Vector3(0, 90, 0), LocalScale = 2 * Vector3.one },
                BezierFrom = new Vector3(0, 4, 0),
                BezierTo = new Vector3(4, 4, 0),
            };
            Engine.SetField(path, "_curve", bezier);
            Engine.SetField(path, "_worldPositions", worldPositions);
            return path;
        }

        // As the inspector saves it and the engine loads it.
        private static TransformTranslatorList List(params (string, Path)[] paths) {
            // The order matters: the pairs go into _pairs first, and SetField's OnAfterDeserialize
            // on the dictionary is what rebuilds its lookup from them. Only then is the dictionary
            // placed in the list's _paths.
            List<TransformTranslatorList.NameLinePair> pairs = new List<TransformTranslatorList.NameLinePair>();
            foreach ((string name, Path path) in paths) {
                pairs.Add(new TransformTranslatorList.NameLinePair { Key = name, Value = path });
            }
            TransformTranslatorList.SerializedPathDictionary dictionary = new TransformTranslatorList.SerializedPathDictionary();
            Engine.SetField(dictionary, "_pairs", pairs);
            TransformTranslatorList list = ScriptableObject.CreateInstance<TransformTranslatorList>();
            Engine.SetField(list, "_paths", dictionary);
            return list;
        }

        /// <summary>
        /// Each call sets _pathName and makes a new playable in the same graph, so one test may
        /// play several paths in turn on the same Mover.
        /// </summary>
        private void Play(string pathName, double range) {
            Engine.SetField(_clip, "_pathName", pathName);
            _host.Play<TransformTranslatorBehaviour>(_clip, _tick, range);
        }

        [Fact]
        public void StraightPathAtTheMiddleFollowsEachCurveOrEasesStraight() {
            // Position follows the half-height curve, which gives 0.25 at 0.5, so x = 4 × 0.25 =
            // 1. Rotation and scale ease straight by 0.5: 45° and 1.5, halfway to 2.
            _clip._positionTranslateCurve = AnimationCurve.Linear(0, 0, 1, 0.5f);

            Play("straight", 0.5);

            Host.Near(new Vector3(1, 0, 0), _tick.transform.position);
            Host.Near(new Vector3(0, 45, 0), _tick.transform.rotation.eulerAngles);
            Host.Near(new Vector3(1.5f, 1.5f, 1.5f), _tick.transform.localScale);
        }

        [Fact]
        public void BezierPathGoesThroughItsPoint() {
            // At t = 0.5 a cubic Bézier is (P0 + 3P1 + 3P2 + P3) / 8. That gives x = (0 + 0 + 12 +
            // 4) / 8 = 2 and y = (0 + 12 + 12 + 0) / 8 = 3, with the start at the origin as the
            // expected (2, 3, 0) implies.
            Play("bezier", 0.5);

            Host.Near(new Vector3(2, 3, 0), _tick.transform.position);
        }

        [Fact]
        public void InvertPlaysThePathBackwards() {
            // Inverted, range 0.25 is expected three quarters of the way along the line: x = 4 ×
            // 0.75 = 3.
            _clip.Invert = true;

            Play("straight", 0.25);

            Host.Near(new Vector3(3, 0, 0), _tick.transform.position);
        }

        [Fact]
        public void WorldPathsSetThePositionAndLocalPathsTheLocalPosition() {
            // With the parent at x = 10, the world path's halfway point (2, 0, 0) is set in world
            // space. The local path's halfway point is added to the parent, giving 12.
            Transform parent = new GameObject("Parent").transform;
            parent.position = new Vector3(10, 0, 0);
            _tick.transform.parent = parent;

            Play("world", 0.5);
            Host.Near(new Vector3(2, 0, 0), _tick.transform.position);

            Play("straight", 0.5);
            Host.Near(new Vector3(12, 0, 0), _tick.transform.position);
        }

        [Fact]
        public void UnknownPathNameLeavesTheObjectWhereItWas() {
            // An unknown path name must neither throw nor move the object.
            _tick.transform.position = new Vector3(7, 7, 7);

            Play("missing", 0.5);

            Host.Near(new Vector3(7, 7, 7), _tick.transform.position);
        }

        [Fact]
        public void GatherPropertiesHandsOverTheTransform() {
            TransformTranslatorTrack track = ScriptableObject.CreateInstance<TransformTranslatorTrack>();
            // The expected result is the bound Tick's Transform, not the Tick component itself.
            _host.Director.SetGenericBinding(track, _tick);

            track.GatherProperties(_host.Director, _host);

            Assert.Equal((_tick.gameObject, (Component)_tick.transform), Assert.Single(_host.Gathered));
        }

        [Fact]
        public void EnabledTickPutsThePlayedPoseBackOnEachFrameUntilDisabled() {
            Play("straight", 0.5);
            _tick.transform.position = new Vector3(9, 9, 9);
            Engine.Frame();
            Host.Near(new Vector3(9, 9, 9), _tick.transform.position);

            Engine.SetField(_tick, "_enable", true);
            Engine.Frame();
            Host.Near(new Vector3(2, 0, 0), _tick.transform.position);

            _tick.enabled = false;
            _tick.transform.position = new Vector3(9, 9, 9);
            Engine.Frame();
            Host.Near(new Vector3(9, 9, 9), _tick.transform.position);
        }

        [Fact]
        public void TickCallbackMayRemoveItselfWhileItRuns() {
            // remove unregisters itself inside its own call on the first frame. count must still
            // run on both frames, so the registry has to allow removal while it iterates. Removing
            // count before the third frame checks that it stops.
            int selfRemoving = 0;
            int other = 0;
            Action remove = null;
            remove = () => { selfRemoving++; Tick.Register(remove, false); };
            Action count = () => other++;
            Tick.Register(remove, true);
            Tick.Register(count, true);

            Engine.Frame();
            Engine.Frame();
            Tick.Register(count, false);
            Engine.Frame();

            Assert.Equal(1, selfRemoving);
            Assert.Equal(2, other);
        }

        [Fact]
        public void ListFindsLoadedPathsByNameAndSavesWhatChanged() {
            Path path = Path(false, false);
            TransformTranslatorList list = List(("a", Path(false, false)), ("b", path));

            Assert.True(list.Paths.TryGetValue("b", out Path found));
            Assert.Same(path, found);
            Assert.True(list.Paths.ContainsKey("a"));
            Assert.False(list.Paths.ContainsKey("c"));

            // "c" is added without OnBeforeSerialize, so it is lost when OnAfterDeserialize
            // rebuilds from the saved pairs. Once OnBeforeSerialize has saved the removal of "a"
            // and the new "c", a reload keeps both changes, leaving b and c.
            list.Paths["c"] = path;
            list.Paths.OnAfterDeserialize();
            Assert.False(list.Paths.ContainsKey("c"));

            list.Paths.Remove("a");
            list.Paths["c"] = path;
            list.Paths.OnBeforeSerialize();
            list.Paths.OnAfterDeserialize();
            Assert.False(list.Paths.ContainsKey("a"));
            Assert.True(list.Paths.ContainsKey("c"));
            Assert.Equal(2, list.Paths.Count);
        }
    }
}
