/*
 * Maps keys to values with two parallel lists, where the key at index i belongs to the value at
 * index i, and every method keeps both lists the same length and order. Lookups scan in order and
 * find the first match, and Add does not reject duplicate keys.
 */
namespace System.Collections.Generic
{
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public class EMList<TKey, TValue>
    {
        private List<TKey> m_keyList = new List<TKey>();
        private List<TValue> m_valueList = new List<TValue>();

        public TValue this[TKey key]
        {
            get
            {
                // A missing key gives index -1, which the value list rejects with
                // ArgumentOutOfRangeException.
                int index = m_keyList.IndexOf(key, 0, m_keyList.Count);
                return m_valueList[index];
            }
        }

        public void Add(TKey key, TValue value)
        {
            m_keyList.Add(key);
            m_valueList.Add(value);
        }

        public void Remove(TKey key)
        {
            int index = m_keyList.IndexOf(key, 0, m_keyList.Count);
            if (index != -1)
            {
                m_keyList.Remove(key);
                m_valueList.RemoveAt(index);
            }
        }

        public bool ContainsKey(TKey key)
        {
            return m_keyList.Contains(key);
        }

        public bool ContainsValue(TValue value)
        {
            return m_valueList.Contains(value);
        }

        public List<TValue> Values
        {
            get { return m_valueList; }
        }

        public void Clear()
        {
            m_keyList.Clear();
            m_valueList.Clear();
        }
    }
}
