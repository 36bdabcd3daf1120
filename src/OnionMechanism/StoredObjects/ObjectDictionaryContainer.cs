using System;
using System.Collections;
using System.Collections.Generic;

namespace Quest.Schema.Common.Interfaces.OnionMechanism.StoredObjects
{
    /// <summary>
    /// Container of contents identified by keys.
    /// </summary>
    /// <typeparam name="TKey">The type of key that identifies each content.</typeparam>
    /// <typeparam name="TContent">The type of content.</typeparam>
    [Serializable]
    public sealed class ObjectDictionaryContainer<TKey, TContent> : Container, IDictionaryContainer<TKey, TContent>
    {
        readonly Dictionary<TKey, TContent> m_dictionary;

        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectDictionaryContainer{TKey,TContent}"/> class.
        /// </summary>
        public ObjectDictionaryContainer()
        {
            m_dictionary = new Dictionary<TKey, TContent>();
        }

        /// <summary>
        /// Gets number of contents in this container.
        /// </summary>
        public int Count
        {
            get { return m_dictionary.Count; }
        }

        /// <summary>
        /// Gets or sets content identified with <paramref name="index"/>; setting adds the content
        /// or replaces the one stored for the key.
        /// </summary>
        /// <exception cref="KeyNotFoundException">Getting a key that is not contained.</exception>
        public TContent this[TKey index]
        {
            get { return m_dictionary[index]; }
            set { m_dictionary[index] = value; }
        }

        /// <summary>
        /// Tries to get content identified with <paramref name="index"/>.
        /// </summary>
        public bool TryGetValue(TKey index, out TContent content)
        {
            return m_dictionary.TryGetValue(index, out content);
        }

        /// <summary>
        /// Gets key/content pairs of this container.
        /// </summary>
        public IEnumerable<KeyValuePair<TKey, TContent>> KeyValuePairs
        {
            get { return m_dictionary; }
        }

        /// <summary>
        /// Returns an enumerator that iterates through the contents.
        /// </summary>
        public IEnumerator<TContent> GetEnumerator()
        {
            return m_dictionary.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
