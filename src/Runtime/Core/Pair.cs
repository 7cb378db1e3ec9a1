/*
 * Holds one key and one value in serialized fields, read and written through properties;
 * SerializedDictionary stores its entries as these pairs.
 */
using System;
using UnityEngine;

namespace Rentetor {
    [Serializable]
    public class Pair<TKey, TValue> {
        [SerializeField] private TKey _key;
        [SerializeField] private TValue _value;

        public TKey Key { get => _key; set => _key = value; }
        public TValue Value { get => _value; set => _value = value; }
    }
}
