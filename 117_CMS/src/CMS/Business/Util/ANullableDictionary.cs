/*
 * Wraps a ConcurrentDictionary so that reading a missing key gives default(TValue) instead of
 * throwing. Add and Remove raise the Added and Removed events, but the indexer setter and the
 * copying constructor write without raising anything. Keys and Values return new List snapshots,
 * so changing those lists does not change the dictionary.
 */
using System.Collections.Generic;
using System.Collections.Concurrent;

namespace CMS.Business.Util
{
    /// <summary>
    /// Implements a dictionary that will return a default value rather than
    /// throw an exception when dictionary is lookup up for a key that is not
    /// present.
    /// </summary>
    [System.Serializable]
    public abstract class ANullableDictionary<TKey, TValue>
    {
        public delegate void ANullableDictionaryHandler(object sender, TKey key, TValue value);

        /// <summary>
        /// The event backing fields are left out of serialization, so subscribers are not
        /// serialized and a deserialized instance starts with no handlers.
        /// </summary>
        [field: System.NonSerialized]
        public event ANullableDictionaryHandler Added;
        [field: System.NonSerialized]
        public event ANullableDictionaryHandler Removed;

        protected ConcurrentDictionary<TKey, TValue> values = null;

        public TValue this[TKey key]
        {
            get
            {
                // For a missing key, an int dictionary returns 0 and a reference-type dictionary
                // returns null.
                TValue val = default(TValue);

                //Lets retrieve to value if exists
                //else set default value to val
                if (values.TryGetValue(key, out val))
                    return val;
                else
                    return default(TValue);
            }
            set
            {
                values[key] = value;
                
            }
        }
        public List<TKey> Keys
        {
            get
            {
                return new List<TKey>(values.Keys);
            }
        }

        public List<TValue> Values
        {
            get
            {
                List<TValue> retVal = new List<TValue>();
                foreach (TValue currObj in values.Values)
                    retVal.Add(currObj);
                    
                return retVal;
            }
        }
        
        public int Count
        {
            get
            {
                return values.Count;
            }
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public ANullableDictionary()
        {
            values = new ConcurrentDictionary<TKey, TValue>();
        }

        /// <summary>
        /// Constructor that takes a dictionary
        /// </summary>
        /// <param name="dictionary">The original dictionary</param>
        public ANullableDictionary(Dictionary<TKey, TValue> dictionary) : this()
        {
            // Entries are copied into the new store, so later adds or removes on the source
            // dictionary are not seen here.
            foreach (TKey key in dictionary.Keys)
                values[key] = dictionary[key];
        }

        /// <summary>
        /// An existing key is overwritten without error, and Added is raised whether the key was
        /// new or not.
        /// </summary>
        public void Add(TKey key, TValue value)
        {
            values[key] = value;

            if (Added != null)
            {
                Added(this, key, value);
            }
        }

        /// <summary>
        /// Removed fires only when this call actually removed the key; if another thread removes it
        /// between ContainsKey and TryRemove, no event is raised.
        /// </summary>
        public void Remove(TKey key)
        {
            if(values.ContainsKey(key))
            {
                TValue val = default(TValue);

                if(values.TryRemove(key, out val))
                {
                    if (Removed != null)
                        Removed(this, key, val);
                }
            }
        }

        public bool ContainsKey(TKey key)
        {
            return values.ContainsKey(key);
        }
    }
}
