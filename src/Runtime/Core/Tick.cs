/*
 * Runs registered callbacks on every Update of one runner object, which is created on the first
 * registration, or again once it is destroyed, and is kept across scene loads. A callback
 * registered twice runs twice, and unregistering removes one copy. Each frame runs a snapshot in
 * registration order, so additions and removals made during a frame take effect on the next frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rentetor {
    public static class Tick {
        private static readonly List<Action> _updates = new List<Action>();
        private static TickRunner _runner;

        public static void Register(Action update, bool register) {
            if (!register) {
                _updates.Remove(update);
                return;
            }

            if (_runner.IsNull()) {
                GameObject gameObject = new GameObject(nameof(Tick));
                UnityEngine.Object.DontDestroyOnLoad(gameObject);
                _runner = gameObject.AddComponent<TickRunner>();
            }
            _updates.Add(update);
        }

        private class TickRunner : MonoBehaviour {
            private void Update() {
                // A copy, so that a callback may remove itself while it runs.
                foreach (Action update in _updates.ToArray()) {
                    update();
                }
            }
        }
    }
}
