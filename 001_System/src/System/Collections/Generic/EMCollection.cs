/*
 * Keeps values in a dictionary and records each key added through Add in a list in insertion
 * order, so a value can be reached by key or by position. Add, Remove, RemoveIndex and Clear
 * update both stores together. The key indexer and Count work on the dictionary alone.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace System.Collections.Generic
{
    [ComVisible(false)]
    public class EMCollection<TKey, TValue>
    {
        private List<TKey> m_keys = new List<TKey>();
        private Dictionary<TKey, TValue> m_dictionary = new Dictionary<TKey, TValue>();
        /// <summary>
        /// When TKey is int, the position is converted and used as the key itself. With keys 10 and
        /// 20 added, this[0] looks up key 0 and throws KeyNotFoundException; it does not return the
        /// value stored under 10.
        /// </summary>
        public TValue this[int index]
        {
            get
            {
                if (typeof(TKey) == typeof(int))
                    return m_dictionary[(TKey)Convert.ChangeType(index, typeof(TKey))];
                else
                    return m_dictionary[m_keys[index]];
            }
            set
            {
                if (typeof(TKey) == typeof(int))
                    m_dictionary[(TKey)Convert.ChangeType(index, typeof(TKey))] = value;
                else
                    m_dictionary[m_keys[index]] = value;
            }
        }

        /// <summary>
        /// Setting a new key here stores it in the dictionary only: Count grows, but the key gets
        /// no position for this[int] or RemoveIndex.
        /// </summary>
        public virtual TValue this[TKey key]
        {
            get
            {
                return m_dictionary[key];
            }
            set
            {
                m_dictionary[key] = value;
            }

        }

        public virtual TValue Add(TKey key, TValue value)
        {
            // A duplicate key, also one set through an indexer, is ignored quietly, and the value
            // passed in is still returned.
            if (!m_dictionary.ContainsKey(key))
            {
                m_dictionary.Add(key, value);
                m_keys.Add(key);
            }
            return value;
        }
        public bool ContainsKey(TKey key)
        {
            return m_dictionary.ContainsKey(key);
        }

        public void Clear()
        {
            m_dictionary.Clear();
            m_keys.Clear();
        }
        public bool ContainsValue(TValue value)
        {
            return m_dictionary.ContainsValue(value);
        }
        public bool Remove(TKey key)
        {
            m_keys.Remove(key);
            return m_dictionary.Remove(key);
        }

        /// <summary>
        /// A negative index passes the check, and then m_keys[index] throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public virtual bool RemoveIndex(int index)
        {
            if (m_keys.Count <= index)
                return false;
            m_dictionary.Remove(m_keys[index]);
            m_keys.RemoveAt(index);
            return true;

        }
        /// <summary>
        /// Total Count in Collection
        /// </summary>
        public int Count { get { return m_dictionary.Count; } }

        /// <summary>
        /// Dictionary collection values
        /// </summary>
        public Dictionary<TKey, TValue>.ValueCollection Values { get { return m_dictionary.Values; } }


    }
}
