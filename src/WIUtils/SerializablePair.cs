using System;

namespace WIUtils
{
    /// <summary>
    /// A key with its value, as an inspector list holds them.
    /// </summary>
    [Serializable]
    public class SerializablePair<TKey, TValue>
    {
        public TKey Key;
        public TValue Value;
    }
}
