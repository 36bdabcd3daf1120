using System.Collections.Generic;

namespace Quest.Schema.Common.Interfaces.OnionMechanism
{
    /// <summary>
    /// Read-only container of contents identified by keys.
    /// </summary>
    /// <typeparam name="TKey">The type of key that identifies each content.</typeparam>
    /// <typeparam name="TContent">The type of content.</typeparam>
    public interface IDictionaryContainer<TKey, TContent> : IEnumerable<TContent>
    {
        /// <summary>
        /// Gets number of contents in this container.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Gets content identified with <paramref name="index"/>.
        /// </summary>
        /// <param name="index">Key of the content.</param>
        TContent this[TKey index] { get; }

        /// <summary>
        /// Tries to get content identified with <paramref name="index"/>.
        /// </summary>
        /// <param name="index">Key of the content.</param>
        /// <param name="content">Content found, or default value of <typeparamref name="TContent"/>.</param>
        /// <returns><c>true</c>, if the content exists; <c>false</c> otherwise.</returns>
        bool TryGetValue(TKey index, out TContent content);

        /// <summary>
        /// Gets key/content pairs of this container.
        /// </summary>
        IEnumerable<KeyValuePair<TKey, TContent>> KeyValuePairs { get; }
    }
}
