using System.Collections.Generic;

namespace Quest.Schema.Common.Interfaces.Messaging
{
    /// <summary>
    /// Ordered list of <see cref="Message"/>.
    /// </summary>
    public interface IMessageList : IEnumerable<Message>
    {
        /// <summary>
        /// Gets the number of messages contained.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Returns a list of these messages followed by those of <paramref name="messageList"/>.
        /// </summary>
        /// <param name="messageList">Message list to merge.</param>
        IMessageList Merge(MessageList messageList);
    }
}
