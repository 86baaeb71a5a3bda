using System;
using UnityEngine;

namespace WIUtils
{
    /// <summary>
    /// A key with its value, as an inspector list holds them.
    /// </summary>
    [Serializable]
    public class SerializablePair<TKey, TValue>
    {
        [SerializeField] protected TKey key;
        [SerializeField] protected TValue value;

        public TKey Key => key;
        public TValue Value => value;

        /// <summary>How the pair is named in a list.</summary>
        protected virtual string NiceName => key?.ToString();
    }
}
