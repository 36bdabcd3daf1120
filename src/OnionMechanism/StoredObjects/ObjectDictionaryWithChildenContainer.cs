using System;
using System.Collections;
using System.Collections.Generic;

namespace Quest.Schema.Common.Interfaces.OnionMechanism.StoredObjects
{
    /// <summary>
    /// Container of contents identified by keys, where a content can have children: contents of
    /// other keys in the same container.
    /// </summary>
    /// <typeparam name="TDict">The type of dictionary that holds the decorated contents.</typeparam>
    /// <typeparam name="TKey">The type of key that identifies each content.</typeparam>
    /// <typeparam name="TContent">The type of content.</typeparam>
    [Serializable]
    public class ObjectDictionaryWithChildenContainer<TDict, TKey, TContent> : Container, IEnumerable<TContent>
        where TDict : IDictionary<TKey, ContentDecorator<TKey, TContent>>, new()
    {
        /// <summary>
        /// Every content is keyed here, children included.
        /// </summary>
        readonly TDict m_dictionary;

        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectDictionaryWithChildenContainer{TDict,TKey,TContent}"/> class.
        /// </summary>
        public ObjectDictionaryWithChildenContainer()
        {
            m_dictionary = new TDict();
        }

        /// <summary>
        /// Gets number of contents in this container, children included.
        /// </summary>
        public int Count
        {
            get { return m_dictionary.Count; }
        }

        /// <summary>
        /// Gets content identified with <paramref name="index"/>.
        /// </summary>
        /// <exception cref="KeyNotFoundException"><paramref name="index"/> is not contained.</exception>
        public TContent this[TKey index]
        {
            get { return m_dictionary[index].Content; }
        }

        /// <summary>
        /// Tries to get content identified with <paramref name="index"/>.
        /// </summary>
        public bool TryGetValue(TKey index, out TContent content)
        {
            ContentDecorator<TKey, TContent> decorator;
            if (m_dictionary.TryGetValue(index, out decorator))
            {
                content = decorator.Content;
                return true;
            }

            content = default(TContent);
            return false;
        }

        /// <summary>
        /// Gets key/content pairs of this container, children included.
        /// </summary>
        public IEnumerable<KeyValuePair<TKey, TContent>> KeyValuePairs
        {
            get
            {
                foreach (var item in m_dictionary)
                {
                    yield return new KeyValuePair<TKey, TContent>(item.Key, item.Value.Content);
                }
            }
        }

        /// <summary>
        /// Adds content identified with <paramref name="key"/>.
        /// </summary>
        /// <exception cref="ArgumentException"><paramref name="key"/> is already contained.</exception>
        public void Add(TKey key, TContent content)
        {
            m_dictionary.Add(key, new ContentDecorator<TKey, TContent>(key, content));
        }

        /// <summary>
        /// Makes the content of <paramref name="childKey"/> a child of the content of
        /// <paramref name="parentKey"/>; both must be contained already.
        /// </summary>
        /// <exception cref="KeyNotFoundException">Either key is not contained.</exception>
        public void AddChild(TKey parentKey, TKey childKey)
        {
            m_dictionary[parentKey].AddChild(m_dictionary[childKey]);
        }

        /// <summary>
        /// Returns the content of <paramref name="key"/>, followed, when
        /// <paramref name="includeChildren"/> is set, by the contents of its children and their
        /// children, depth first. A key that is not contained yields nothing.
        /// </summary>
        /// <param name="key">Key of the content.</param>
        /// <param name="includeChildren"><c>true</c> to include contents of children, <c>false</c> otherwise.</param>
        public IEnumerable<TContent> GetContents(TKey key, bool includeChildren)
        {
            ContentDecorator<TKey, TContent> decorator;
            if (!m_dictionary.TryGetValue(key, out decorator))
            {
                return new TContent[0];
            }

            if (!includeChildren)
            {
                return new[] { decorator.Content };
            }

            return GetContentsWithChildren(decorator);
        }

        static IEnumerable<TContent> GetContentsWithChildren(ContentDecorator<TKey, TContent> decorator)
        {
            yield return decorator.Content;
            foreach (var child in decorator.Children)
            {
                foreach (var content in GetContentsWithChildren(child))
                {
                    yield return content;
                }
            }
        }

        /// <summary>
        /// Returns an enumerator that iterates through the contents, children included.
        /// </summary>
        public IEnumerator<TContent> GetEnumerator()
        {
            foreach (var decorator in m_dictionary.Values)
            {
                yield return decorator.Content;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
