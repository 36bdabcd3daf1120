namespace Quest.Schema.Common.Interfaces.Messaging
{
    /// <summary>
    /// Gives the messages of a container as flat records.
    /// </summary>
    /// <typeparam name="T">The type of key that identifies each messages.</typeparam>
    public interface IMessageContainerViewer<T>
    {
        /// <summary>
        /// Gets the viewed container.
        /// </summary>
        IMessageContainer<T> Container { get; }

        /// <summary>
        /// Returns a record for every message of the container.
        /// </summary>
        MessageRecordCollection<T> GetMessages();
    }
}
