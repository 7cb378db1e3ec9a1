/*
 * Inspector-set container holding a flag and a set of path lists, both exposed read-only through
 * properties for other code to read.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Rentetor.Tools.Timelines {
    public class TransformTranslatorDebug : MonoBehaviour {
        [SerializeField] private bool _showBezierVelocityDirection;
        [SerializeField] private List<TransformTranslatorList> _lines;

        public bool ShowBezierVelocityDirection => _showBezierVelocityDirection;
        public List<TransformTranslatorList> Items => _lines;
    }
}
