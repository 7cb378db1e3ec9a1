using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using Xunit;

// The stand-in's engine state (its MonoBehaviours, the Tick) is shared: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Rentetor.Tools.Timelines.Tests {
    // The host's part, as the example does it: a graph resolved by a director, and a clip played at a range.
    internal class Host : IPropertyCollector {
        public readonly PlayableDirector Director = new GameObject("Director").AddComponent<PlayableDirector>();
        public readonly PlayableGraph Graph = PlayableGraph.Create();
        public readonly List<(GameObject, Component)> Gathered = new List<(GameObject, Component)>();

        public Host() {
            // Clips' ExposedReferences resolve through this resolver, so the director's reference
            // values are what they find.
            Graph.SetResolver(Director);
        }

        public ScriptPlayable<T> Play<T>(PlayableAsset clip, Object bound, double range) where T : PlayableBehaviour, new() {
            ScriptPlayable<T> playable = (ScriptPlayable<T>)clip.CreatePlayable(Graph, Director.gameObject);
            // A duration of 2 makes range a fraction of the clip rather than a time.
            playable.SetDuration(2);
            Step(playable, bound, range);
            return playable;
        }

        public static void Step<T>(ScriptPlayable<T> playable, Object bound, double range) where T : PlayableBehaviour, new() {
            // Range 0.5 on a duration of 2 gives time 1; the frame carries a deltaTime of 0.
            playable.SetTime(range * playable.GetDuration());
            playable.GetBehaviour().ProcessFrame(playable, new FrameData { effectivePlayState = PlayState.Playing }, bound);
        }

        public void AddFromComponent(GameObject obj, Component component) => Gathered.Add((obj, component));

        public static void Near(Vector3 expected, Vector3 actual) {
            // Three decimal places let rounding from rotations and curves pass.
            Assert.Equal(expected.x, actual.x, 3);
            Assert.Equal(expected.y, actual.y, 3);
            Assert.Equal(expected.z, actual.z, 3);
        }
    }
}
