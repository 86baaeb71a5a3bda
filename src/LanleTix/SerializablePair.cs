namespace LanleTix
{
    /// <summary>
    /// A key with its value, as an inspector list holds them; derived pairs set them.
    /// </summary>
    [System.Serializable]
    public class SerializablePair<TKey, TValue>
    {
        public TKey key;
        public TValue value;

        public TKey Key => key;
        public TValue Value => value;
    }
}
