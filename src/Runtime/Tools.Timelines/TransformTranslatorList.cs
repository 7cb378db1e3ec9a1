/*
 * ScriptableObject asset that stores named paths for the transform translator. Each Path holds a
 * From snapshot and a To snapshot of position, Euler rotation and local scale. It also has a flag
 * choosing world or local positions and an optional pair of cubic Bézier control points. Clips
 * look paths up by name in the serialized dictionary and copy these values into their behaviour.
 */
using System;
using UnityEngine;

namespace Rentetor.Tools.Timelines {
    [Serializable]
    [CreateAssetMenu(fileName = "TransformTranslatorList", menuName = "Rentetor/Timeline/TransformTranslatorList")]
    public class TransformTranslatorList : RentetorScriptableObject {
        /// <summary>
        /// One endpoint of a path. Rotation holds Euler angles in degrees, since the behaviour
        /// rebuilds it with Quaternion.Euler.
        /// </summary>
        [Serializable]
        public class DataTransform {
            [SerializeField] private Vector3 _position;
            [SerializeField] private Vector3 _rotation;
            /// <summary>
            /// Defaults to one so that a newly added endpoint does not blend the object down to
            /// zero size.
            /// </summary>
            [SerializeField] private Vector3 _localScale = Vector3.one;

            public Vector3 Position { get => _position; set => _position = value; }
            public Vector3 Rotation { get => _rotation; set => _rotation = value; }
            public Vector3 LocalScale { get => _localScale; set => _localScale = value; }

            /// <summary>
            /// Reads world position and world rotation from the transform, but local scale.
            /// </summary>
            private void CopyFrom(Transform transform) {
                if (transform.IsNotNull()) {
                    _position = transform.position;
                    _rotation = transform.rotation.eulerAngles;
                    _localScale = transform.localScale;
                }
            }
        }

        /// <summary>
        /// When Bezier is set, the two control points enter the same formula as the From and To
        /// positions. They must therefore be given in the same space that WorldPositions selects.
        /// </summary>
        [Serializable]
        public class Path {

            [SerializeField] private bool _worldPositions;

            [SerializeField, Header("From")] private DataTransform _fromTransform;
            [SerializeField, Header("To")] private DataTransform _toTransform;

            [SerializeField] private bool _curve;
            [SerializeField] private Vector3 _fromBezierPoint;
            [SerializeField] private Vector3 _toBezierPoint;

            public bool WorldPositions => _worldPositions;
            public bool Bezier => _curve;

            public DataTransform From { get => _fromTransform; set => _fromTransform = value; }
            public DataTransform To { get => _toTransform; set => _toTransform = value; }
            public Vector3 BezierFrom { get => _fromBezierPoint; set => _fromBezierPoint = value; }
            public Vector3 BezierTo { get => _toBezierPoint; set => _toBezierPoint = value; }
        }

        /// <summary>
        /// These named, non-generic subclasses give Unity's serializer concrete types for the
        /// string-to-Path dictionary and its entries.
        /// </summary>
        [Serializable] public class NameLinePair : Pair<string, Path> { }
        [Serializable] public class SerializedPathDictionary : SerializedDictionary<string, Path, NameLinePair> { }

        [SerializeField] private SerializedPathDictionary _paths;
        public SerializedPathDictionary Paths => _paths;
    }
}
