/*
 * Component bound to a translator track. It records the last position, rotation and scale the
 * behaviour wrote, and when its enable flag is set it writes them back onto its own transform on
 * each tick callback.
 */
using UnityEngine;

namespace Rentetor.Tools.Timelines {
    public class TransformTranslatorTick : MonoBehaviour {

        [SerializeField] private bool _enable = false;
        public Vector3 Position { get; private set; }
        public Vector3 Rotation { get; private set; }
        public Vector3 LocalScale { get; private set; }

        private bool _worldPosition;

        private void OnEnable() {
            // Paired with the removal in OnDisable, so callbacks stop while the component is
            // disabled.
            Tick.Register(OnUpdate, true);
        }

        private void OnDisable() {
            Tick.Register(OnUpdate, false);
        }

        public void Set(Vector3 position, Vector3 rotation, Vector3 localScale, bool worldPosition) {
            Position = position;
            Rotation = rotation;
            LocalScale = localScale;
            _worldPosition = worldPosition;
        }

        private void OnUpdate() {
            // With _enable off, the values are only stored. Before the first Set all three are
            // zero, so enabling it early sets the scale to zero.
            if (!_enable) return;

            if (_worldPosition) {
                transform.position = Position;
            } else {
                transform.localPosition = Position;
            }
            // Rotation holds Euler degrees and is always applied as world rotation.
            transform.rotation = Quaternion.Euler(Rotation);
            transform.localScale = LocalScale;
        }
    }
}
