using System;
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.OnionMechanism;
using Quest.Schema.Common.Interfaces.OnionMechanism.StoredObjects;
using Quest.Shared.Collections;
using Quest.Shared.Utils;

namespace Quest.Schema.Common.Interfaces.Messaging
{
    /// <summary>
    /// Generic implementation of <see cref="IMessageContainer{T}"/>.
    /// </summary>
    /// <typeparam name="T">The type of key that identifies each messages.</typeparam>
    [Serializable]
    public sealed class MessageContainer<T> : ObjectDictionaryWithChildenContainer<Dictionary<T, ContentDecorator<T, MessageList>>, T, MessageList>
        , IMessageContainer<T>
    {
        /// <summary>
        /// Represents empty message container.
        /// </summary>
        public static readonly IMessageContainer<T> Empty = new MessageContainer<T>();

        /// <summary>
        /// Starts every MessageTypes value at 0 except default(MessageTypes), which is passed as
        /// the excluded value. This lets the overview loops use ++ without checking for the key
        /// first. A message whose type is the default value would throw KeyNotFoundException.
        /// </summary>
        private static SortedList<MessageTypes, int> GenerateOverviewList()
        {
            var list = new SortedList<MessageTypes, int>();

            // The default value is excluded from the overview keys.
            foreach (var value in EnumHelper.GetValues<MessageTypes>(new[] { default(MessageTypes) }))
            {
                list.Add(value, 0);
            }

            return list;
        }
        #region IEnumerable

        IEnumerator<IMessageList> IEnumerable<IMessageList>.GetEnumerator()
        {
            // Converts each item from MessageList to IMessageList so the base enumeration can
            // serve the interface.
            return GetEnumerator().Convert<MessageList, IMessageList>();
        }

        #endregion

        #region IDictionaryContainer<T,IMessageList>

        /// <summary>
        /// The explicit interface members forward to the base members that use MessageList.
        /// </summary>
        IMessageList IDictionaryContainer<T, IMessageList>.this[T index]
        {
            get { return this[index]; }
        }

        bool IDictionaryContainer<T, IMessageList>.TryGetValue(T index, out IMessageList content)
        {
            MessageList messageList;
            bool result = TryGetValue(index, out messageList);
            content = messageList;
            return result;
        }

        IEnumerable<KeyValuePair<T, IMessageList>> IDictionaryContainer<T, IMessageList>.KeyValuePairs
        {
            get
            {
                foreach (var item in this.KeyValuePairs)
                {
                    yield return new KeyValuePair<T, IMessageList>(item.Key, item.Value);
                }
            }
        }
        #endregion

        /// <summary>
        /// Gets messages belong to the id.
        /// </summary>
        /// <param name="key">Id for the message.</param>
        /// <param name="includeChildren"><c>true</c> to include messages of children, <c>false</c> otherwise.</param>
        /// <returns>Enumerable collection of messages.</returns>
        public IEnumerable<Message> GetMessages(T key, bool includeChildren)
        {
            foreach (var messageList in GetContents(key, includeChildren))
            {
                foreach (var message in messageList)
                {
                    yield return message;
                }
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
            // Stops at the first match, so messages of other types after it are never visited.
            foreach (var messageList in GetContents(key, includeChildren))
            {
                foreach (var message in messageList)
                {
                    if (message.Info.Type == messageType)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns overview of messages contained.
        /// </summary>
        /// <returns>Key: One of the <see cref="MessageTypes"/> values. Value: Number of messages found.</returns>
        public SortedList<MessageTypes, int> GetMessagesOverview()
        {
            var list = GenerateOverviewList();
            // Covers every list in the container, including children, without filtering by key.
            foreach (var messageList in this)
            {
                foreach (var message in messageList)
                {
                    list[message.Info.Type]++;
                }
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
            var list = GenerateOverviewList();
            foreach (var messageList in GetContents(key, includeChildren))
            {
                foreach (var message in messageList)
                {
                    list[message.Info.Type]++;
                }
            }

            return list;
        }
    }
}
