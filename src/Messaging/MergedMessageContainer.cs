namespace Quest.Schema.Common.Interfaces.Messaging
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Quest.Schema.Common.Interfaces.OnionMechanism;

    /// <summary>
    /// Generic <see cref="IMessageContainer{T}"/> backed by <see cref="MessageContainer{T}"/> that merges it with another message container.
    /// </summary>
    /// <typeparam name="T">The type of key that identifies each messages.</typeparam>
    public sealed class MergedMessageContainer<T> : IMessageContainer<T>
    {
        /// <summary>
        /// Holds the messages added on top of the earlier container; both are set once and never
        /// replaced.
        /// </summary>
        private readonly MessageContainer<T> m_messageContainer;

        private readonly IMessageContainer<T> m_previousContainer;

        /// <summary>
        /// Initializes a new instance of the <see cref="MergedMessageContainer{T}"/> class.
        /// </summary>
        /// <param name="messageContainer">Message container for messages.</param>
        /// <param name="previousContainer">Message container that identifies each of messages.</param>
        public MergedMessageContainer(MessageContainer<T> messageContainer, IMessageContainer<T> previousContainer)
        {
            if (messageContainer == null)
            {
                throw new ArgumentNullException(nameof(messageContainer));
            }

            if (previousContainer == null)
            {
                throw new ArgumentNullException(nameof(previousContainer));
            }

            m_messageContainer = messageContainer;
            m_previousContainer = previousContainer;
        }

        #region IEnumerable

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>An enumerator that can be used to iterate through the collection.</returns>
        public IEnumerator<IMessageList> GetEnumerator()
        {
            // Earlier messages come first, so callers see them in the order they were produced.
            foreach (IMessageList list in m_previousContainer)
            {
                yield return list;
            }

            foreach (MessageList list in m_messageContainer)
            {
                yield return list;
            }
        }

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>An <see cref="IEnumerator"/> object that can be used to iterate through the collection.</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        #endregion

        /// <summary>
        /// Gets number of contents in this container.
        /// </summary>
        public int Count
        {
            // A key present in both containers is counted twice, once per side, so this can exceed
            // the number of distinct keys.
            get { return m_messageContainer.Count + m_previousContainer.Count; }
        }

        /// <summary>
        /// Gets ordered list of messages identified with <paramref name="index"/>
        /// </summary>
        /// <param name="index">Key for enumerating messages.</param>
        /// <returns><see cref="MessageList"/> for <paramref name="index"/></returns>
        /// <exception cref="ArgumentException">
        /// Thrown when any of message is <c>null</c> or <paramref name="index"/> is <c>null</c>.
        /// </exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <paramref name="index"/> was not found
        /// </exception>
        public IMessageList this[T index]
        {
            get
            {
                IMessageList list;
                // A key missing from both containers is reported as ArgumentOutOfRangeException
                // rather than KeyNotFoundException.
                if (!TryGetValue(index, out list))
                {
                    throw new ArgumentOutOfRangeException(nameof(index));
                }

                return list;
            }
        }

        /// <summary>
        /// Tries to get ordered list of messages identified with <paramref name="index"/>
        /// </summary>
        /// <param name="index">Key for enumerating messages.</param>
        /// <param name="content"><see cref="MessageList"/> for <paramref name="index"/></param>
        /// <returns>Returns <c>true</c>, if it was registered. <c>false</c>, if none exists.</returns>
        public bool TryGetValue(T index, out IMessageList content)
        {
            // The result is ignored on purpose; content is left null when the earlier container
            // lacks the key, which the null test below relies on.
            m_previousContainer.TryGetValue(index, out content);

            MessageList messageList;
            if (m_messageContainer.TryGetValue(index, out messageList))
            {
                // Only the newer container holds the key, so its list is returned as is, without
                // merging.
                if (content == null)
                {
                    content = messageList;
                }
                else
                {
                    // When both sides hold the key, the lists are joined with the earlier one
                    // first. If content is a MergedMessageList, Merge appends to that same
                    // instance, so repeated lookups can make it grow.
                    content = content.Merge(messageList);
                }
            }

            return (content != null);
        }

        /// <summary>
        /// Returns an enumerable collection of key/value pair of <see cref="KeyValuePairs"/>.
        /// </summary>
        /// <returns>returns an enumerable collection of key/value pair of <see cref="KeyValuePairs"/>.</returns>
        public IEnumerable<KeyValuePair<T, IMessageList>> KeyValuePairs
        {
            get
            {
                // A key present in both containers is yielded twice, once per side, with no
                // merging.
                foreach (var keyValuePair in m_previousContainer.KeyValuePairs)
                {
                    yield return keyValuePair;
                }

                foreach (var keyValuePair in m_messageContainer.KeyValuePairs)
                {
                    // The pair is rebuilt because MessageContainer exposes its values as
                    // MessageList, not IMessageList.
                    yield return new KeyValuePair<T, IMessageList>(keyValuePair.Key, keyValuePair.Value);
                }
            }
        }

        /// <summary>
        /// Gets messages belong to the id.
        /// </summary>
        /// <param name="key">Id for the message.</param>
        /// <param name="includeChildren"><c>true</c> to include messages of children, <c>false</c> otherwise.</param>
        /// <returns>Enumerable collection of messages.</returns>
        public IEnumerable<Message> GetMessages(T key, bool includeChildren)
        {
            foreach (Message message in m_previousContainer.GetMessages(key, includeChildren))
            {
                yield return message;
            }

            foreach (Message message in m_messageContainer.GetMessages(key, includeChildren))
            {
                yield return message;
            }
        }

        /// <summary>
        /// Returns a value indicating whether the message belonging to the id has the given message type.
        /// </summary>
        /// <param name="key">Id for the message.</param>
        /// <param name="messageType">One of the <see cref="MessageTypes"/> values.</param>
        /// <param name="includeChildren"><c>true</c> to include messages of children, <c>false</c> otherwise.</param>
        /// <returns><c>true</c>, if message of the given type is contained; <c>false</c> otherwise.</returns>
        public bool HasMessages(T key, MessageTypes messageType, bool includeChildren)
        {
            // This short-circuits, so the newer container is queried only when the earlier one
            // holds no matching message.
            return m_previousContainer.HasMessages(key, messageType, includeChildren) || m_messageContainer.HasMessages(key, messageType, includeChildren);
        }

        /// <summary>
        /// Returns overview of messages contained.
        /// </summary>
        /// <returns>Key: One of the <see cref="MessageTypes"/> values. Value: Number of messages found.</returns>
        public SortedList<MessageTypes, int> GetMessagesOverview()
        {
            // The earlier container's list is changed in place and returned. This relies on it
            // being a fresh list with every MessageTypes key already present, as
            // GenerateOverviewList provides; a missing key would throw KeyNotFoundException.
            var list = m_previousContainer.GetMessagesOverview();
            var overview = m_messageContainer.GetMessagesOverview();
            foreach (var item in overview)
            {
                list[item.Key] += item.Value;
            }

            return list;
        }

        /// <summary>
        /// Returns overview of messages contained belonging to the id.
        /// </summary>
        /// <param name="key">Id for the message.</param>
        /// <param name="includeChildren"><c>true</c> to include messages of children; <c>false</c> otherwise.</param>
        /// <returns>Key: One of the <see cref="MessageTypes"/> values. Value: Number of messages found.</returns>
        public SortedList<MessageTypes, int> GetMessagesOverview(T key, bool includeChildren)
        {
            // The same in-place summing as the overview without a key, and it relies on the same
            // precondition.
            var list = m_previousContainer.GetMessagesOverview(key, includeChildren);
            var overview = m_messageContainer.GetMessagesOverview(key, includeChildren);
            foreach (var item in overview)
            {
                list[item.Key] += item.Value;
            }

            return list;
        }
    }
}
