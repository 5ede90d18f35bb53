namespace evnerel.fusion.Utils
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// A map from long keys to int values; Keys() and Values() list the pairs in the same order.
    /// </summary>
    public class IntMap
    {
        private readonly Dictionary<long, int> map;

        public IntMap() { map = new Dictionary<long, int>(); }
        /// <summary>
        /// Copies the dictionary, so a clone and its source gain entries independently.
        /// </summary>
        private IntMap(IntMap that) { map = new Dictionary<long, int>(that.map); }

        public bool HasItem(long key) { return map.ContainsKey(key); }
        /// <summary>
        /// Throws KeyNotFoundException for an absent key, so callers test HasItem first.
        /// </summary>
        public int GetItem(long key) { return map[key]; }
        /// <summary>
        /// Overwrites the value of an existing key.
        /// </summary>
        public void SetItem(long key, int val) { map[key] = val; }
        public IntMap Clone() { return new IntMap(this); }
        /// <summary>
        /// Returns a new array on each call, unaffected by later changes to the map.
        /// </summary>
        public long[] Keys() { return map.Keys.ToArray(); }
        public int[] Values() { return map.Values.ToArray(); }
    }

    /// <summary>
    /// A map from names to int values.
    /// </summary>
    public class StringIntMap
    {
        private readonly Dictionary<string, int> map;

        public StringIntMap() { map = new Dictionary<string, int>(); }
        private StringIntMap(StringIntMap that) { map = new Dictionary<string, int>(that.map); }

        public bool HasItem(string key) { return map.ContainsKey(key); }
        public int GetItem(string key) { return map[key]; }
        public void SetItem(string key, int val) { map[key] = val; }
        public StringIntMap Clone() { return new StringIntMap(this); }
    }
}
