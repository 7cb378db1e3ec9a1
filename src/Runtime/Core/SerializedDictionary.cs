/*
 * Serializes a Dictionary through a list of pairs: OnBeforeSerialize rebuilds the list from the
 * entries, and OnAfterDeserialize rebuilds the entries from the list. A duplicate key keeps its
 * last value because the indexer overwrites, and a null key throws.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rentetor {
    [Serializable]
    public class SerializedDictionary<TKey, TValue, TPair> : Dictionary<TKey, TValue>, ISerializationCallbackReceiver where TPair : Pair<TKey, TValue>, new() {
        [SerializeField] private List<TPair> _pairs = new List<TPair>();

        public void OnBeforeSerialize() {
            _pairs.Clear();
            foreach (KeyValuePair<TKey, TValue> entry in this) {
                _pairs.Add(new TPair { Key = entry.Key, Value = entry.Value });
            }
        }

        public void OnAfterDeserialize() {
            Clear();
            foreach (TPair pair in _pairs) {
                this[pair.Key] = pair.Value;
            }
        }
    }
}
