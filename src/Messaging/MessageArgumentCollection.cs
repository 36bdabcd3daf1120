using System.Collections;
using System.Collections.Generic;
using Quest.Shared.Decorators.Values;

namespace Quest.Schema.Common.Interfaces.Messaging
{
    /// <summary>
    /// Collection of <see cref="MessageArgumentInfo"/> value pairs.
    /// </summary>
    public sealed class MessageArgumentCollection : IEnumerable<KeyValuePair<MessageArgumentInfo, IValue>>
    {
        /// <summary>
        /// Represents empty <see cref="MessageArgumentCollection"/> that can never be changed.
        /// </summary>
        public static readonly MessageArgumentCollection Empty = new MessageArgumentCollection(0);

        private readonly Dictionary<MessageArgumentInfo, IValue> m_dictionary;

        internal MessageArgumentCollection(int capacity)
        {
            m_dictionary = new Dictionary<MessageArgumentInfo, IValue>(capacity);
        }
        
        /// <summary>
        /// Gets the number of elements actually contained in the <see cref="MessageArgumentCollection"/>.
        /// </summary>
        public int Count
        {
            get { return m_dictionary.Count; }
        }

        /// <summary>
        /// Returns value indicating whether argument info is contained in this collection.
        /// </summary>
        /// <param name="info"><see cref="MessageArgumentInfo"/> to test.</param>
        /// <returns><c>true</c> if <paramref name="info"/> is contained in this collection; otherwise, <c>false</c>.</returns>
        public bool ContainsKey(MessageArgumentInfo info)
        {
            return m_dictionary.ContainsKey(info);
        }

        /// <summary>
        /// Returns a value associated to <paramref name="info"/>.
        /// </summary>
        /// <typeparam name="TValue">The type of value expected.</typeparam>
        /// <param name="info">The <see cref="MessageArgumentInfo"/> to resolve.</param>
        /// <returns>Object that implements <see cref="IValue{TValue}"/>.</returns>
        public IValue<TValue> GetArgument<TValue>(MessageArgumentInfo<TValue> info)
        {
            // Throws KeyNotFoundException if the argument is absent, and InvalidCastException if
            // the stored value does not implement IValue<TValue>.
            return (IValue<TValue>)m_dictionary[info];
        }

        /// <summary>
        /// Gets the value associated with the specified <paramref name="info"/>
        /// </summary>
        /// <typeparam name="TValue">The type of value expected.</typeparam>
        /// <param name="info">The <see cref="MessageArgumentInfo"/> whose value to get.</param>
        /// <param name="value"> When this method returns, the value associated with the specified key, if the <paramref name="info"/> is found;
        /// otherwise, default value for its type. This parameter is passed uninitialized.</param>
        /// <returns><c>true</c> if collection contains an element with the specified key; otherwise, <c>false</c>.</returns>
        public bool TryGetArgument<TValue>(MessageArgumentInfo<TValue> info, out IValue<TValue> value)
        {
            IValue value2;
            var result = m_dictionary.TryGetValue(info, out value2);
            // When the key is absent, value2 is null and the cast yields null rather than
            // throwing.
            value = (IValue<TValue>)value2;
            return result;
        }

        internal void Add(MessageArgumentInfo info, IValue value)
        {
            // Dictionary.Add throws on a duplicate descriptor, so each argument can be set only
            // once.
            m_dictionary.Add(info, value);
        }

        #region IEnumerable

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>An <see cref="IEnumerator"/> object that can be used to iterate through the collection.</returns>
        public IEnumerator<KeyValuePair<MessageArgumentInfo, IValue>> GetEnumerator()
        {
            return m_dictionary.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        #endregion
    }
}
