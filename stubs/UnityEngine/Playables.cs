// A stand-in for the Unity engine's playables (UnityEngine.Playables), which no registry serves: only the
// members that Rentetor.Tools.Timelines, its example and its tests call, written from those callers.
// The host creates the playables, steps their time and calls their behaviours, as the engine does.
using System.Collections.Generic;

namespace UnityEngine.Playables {
    public enum PlayState { Paused, Playing }

    public struct FrameData {
        public float deltaTime;
        public PlayState effectivePlayState;
    }

    public interface IExposedPropertyTable {
        Object GetReferenceValue(string id, out bool idValid);
    }

    public struct ExposedReference<T> where T : Object {
        public string exposedName;
        public Object defaultValue;

        public T Resolve(IExposedPropertyTable resolver) {
            bool valid = false;
            Object value = exposedName == null ? null : resolver?.GetReferenceValue(exposedName, out valid);
            return (valid ? value : defaultValue) as T;
        }
    }

    /// <summary>
    /// PlayableGraph is a class in this stub with no Evaluate, Play or Destroy, unlike Unity, where
    /// it is a struct handle to a native graph that must be destroyed.
    /// </summary>
    public class PlayableGraph {
        private readonly List<Playable> _playables = new List<Playable>();
        private IExposedPropertyTable _resolver;

        public static PlayableGraph Create() => new PlayableGraph();

        public void SetResolver(IExposedPropertyTable resolver) => _resolver = resolver;
        public IExposedPropertyTable GetResolver() => _resolver;

        // The index-th playable made in the graph.
        public Playable GetRootPlayable(int index) => _playables[index];

        internal void Add(Playable playable) => _playables.Add(playable);
    }

    /// <summary>
    /// Playable and ScriptPlayable&lt;T&gt; are classes in this stub, unlike Unity, where they are
    /// struct handles. A playable here only stores its time, duration and done flag, and it has no
    /// inputs or outputs.
    /// </summary>
    public class Playable {
        private readonly PlayableGraph _graph;
        private double _time;
        private double _duration;
        private bool _done;

        internal Playable(PlayableGraph graph) {
            _graph = graph;
            graph.Add(this);
        }

        public PlayableGraph GetGraph() => _graph;
        public double GetTime() => _time;
        public void SetTime(double time) => _time = time;
        public double GetDuration() => _duration;
        public void SetDuration(double duration) => _duration = duration;
        public bool IsDone() => _done;
        public void SetDone(bool done) => _done = done;
    }

    public class ScriptPlayable<T> : Playable where T : PlayableBehaviour, new() {
        private readonly T _behaviour;

        private ScriptPlayable(PlayableGraph graph, T behaviour) : base(graph) {
            _behaviour = behaviour;
        }

        public static ScriptPlayable<T> Create(PlayableGraph graph) => new ScriptPlayable<T>(graph, new T());

        // Each playable plays its own copy of the template.
        public static ScriptPlayable<T> Create(PlayableGraph graph, T template) => new ScriptPlayable<T>(graph, (T)template.Clone());

        public T GetBehaviour() => _behaviour;
    }

    public abstract class PlayableBehaviour {
        public virtual void ProcessFrame(Playable playable, FrameData info, object playerData) { }
        public virtual void OnBehaviourPause(Playable playable, FrameData info) { }
        public virtual void OnPlayableDestroy(Playable playable) { }

        internal object Clone() => MemberwiseClone();
    }

    public abstract class PlayableAsset : ScriptableObject {
        public abstract Playable CreatePlayable(PlayableGraph graph, GameObject owner);
    }

    // The graph's resolver, and the store of the tracks' bindings.
    public class PlayableDirector : Behaviour, IExposedPropertyTable {
        private readonly Dictionary<string, Object> _references = new Dictionary<string, Object>();
        private readonly Dictionary<Object, Object> _bindings = new Dictionary<Object, Object>();

        public void SetReferenceValue(string id, Object value) => _references[id] = value;

        public Object GetReferenceValue(string id, out bool idValid) {
            idValid = _references.TryGetValue(id, out Object value);
            return value;
        }

        public void SetGenericBinding(Object key, Object value) => _bindings[key] = value;

        public Object GetGenericBinding(Object key) {
            _bindings.TryGetValue(key, out Object value);
            return value;
        }
    }
}
