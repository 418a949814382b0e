using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace System.Collections.Generic
{
    /// <summary>
    /// Pairs a dictionary with a list of keys, so entries can be reached by key or by insertion
    /// position.
    /// </summary>
    [ComVisible(false)]
    public class EMCollection<TKey, TValue>
    {
        private List<TKey> m_key = new List<TKey>();
        private Dictionary<TKey, TValue> m_list = new Dictionary<TKey, TValue>();
        public TValue this[int index]
        {
            get
            {
                // When the key type is int, the index is used as the key itself and not as a
                // position. A missing key throws KeyNotFoundException.
                if (typeof(TKey) == typeof(int))
                    return m_list[(TKey)Convert.ChangeType(index, typeof(TKey))];
                else
                    return m_list[m_key[index]];
            }
            set
            {
                if (typeof(TKey) == typeof(int))
                    m_list[(TKey)Convert.ChangeType(index, typeof(TKey))] = value;
                else
                    m_list[m_key[index]] = value;
            }
        }

        public virtual TValue this[TKey key]
        {
            get
            {
                return m_list[key];
            }
            set
            {
                // Setting a new key through this indexer adds it to the dictionary but not to the
                // key list, so positional access won't see it.
                m_list[key] = value;
            }

        }

        public virtual TValue Add(TKey key, TValue m_client)
        {
            // A duplicate key, also one set through an indexer, is ignored quietly, and the value
            // passed in is still returned.
            if (!m_list.ContainsKey(key))
            {
                m_list.Add(key, m_client);
                m_key.Add(key);
            }
            return m_client;
        }
        public bool ContainsKey(TKey key)
        {
            return m_list.ContainsKey(key);
        }

        public void Clear()
        {
            m_list.Clear();
            m_key.Clear();
        }
        public bool ContainsValue(TValue value)
        {
            return m_list.ContainsValue(value);
        }
        public bool Remove(TKey key)
        {
            m_key.Remove(key);
            return m_list.Remove(key);
        }

        public virtual bool RemoveIndex(int value)
        {
            // A negative index is not caught here. RemoveAt throws for it.
            if (m_key.Count <= value)
                return false;
            m_list.Remove(m_key[value]);
            m_key.RemoveAt(value);
            return true;

        }
        /// <summary>
        /// Total Count in Collection
        /// </summary>
        public int Count { get { return m_list.Count; } }

        /// <summary>
        /// Dictionary collection values
        /// </summary>
        public Dictionary<TKey, TValue>.ValueCollection Values { get { return m_list.Values; } }


    }
}
