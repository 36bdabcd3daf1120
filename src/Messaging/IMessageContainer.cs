using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.OnionMechanism;

namespace Quest.Schema.Common.Interfaces.Messaging
{
    /// <summary>
    /// Container of message lists identified by keys.
    /// </summary>
    /// <typeparam name="T">The type of key that identifies each messages.</typeparam>
    public interface IMessageContainer<T> : IDictionaryContainer<T, IMessageList>
    {
        /// <summary>
        /// Gets messages belong to the id.
        /// </summary>
        /// <param name="key">Id for the message.</param>
        /// <param name="includeChildren"><c>true</c> to include messages of children, <c>false</c> otherwise.</param>
        IEnumerable<Message> GetMessages(T key, bool includeChildren);

        /// <summary>
        /// Returns a value indicating whether the message belonging to the id has the given message type.
        /// </summary>
        /// <param name="key">Id for the message.</param>
        /// <param name="messageType">One of the <see cref="MessageTypes"/> values.</param>
        /// <param name="includeChildren"><c>true</c> to include messages of children, <c>false</c> otherwise.</param>
        bool HasMessages(T key, MessageTypes messageType, bool includeChildren);

        /// <summary>
        /// Returns overview of messages contained.
        /// </summary>
        /// <returns>Key: One of the <see cref="MessageTypes"/> values. Value: Number of messages found.</returns>
        SortedList<MessageTypes, int> GetMessagesOverview();

        /// <summary>
        /// Returns overview of messages contained belonging to the id.
        /// </summary>
        /// <param name="key">Id for the message.</param>
        /// <param name="includeChildren"><c>true</c> to include messages of children; <c>false</c> otherwise.</param>
        /// <returns>Key: One of the <see cref="MessageTypes"/> values. Value: Number of messages found.</returns>
        SortedList<MessageTypes, int> GetMessagesOverview(T key, bool includeChildren);
    }
}
