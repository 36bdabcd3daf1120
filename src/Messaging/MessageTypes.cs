namespace Quest.Schema.Common.Interfaces.Messaging
{
    /// <summary>
    /// Kind of a message.
    /// </summary>
    public enum MessageTypes
    {
        /// <summary>
        /// Not a message type; no message uses it.
        /// </summary>
        None = 0,
        Error,
        Warning,
        Information,
        Success,
        CoreError,
        FileNotFound
    }
}
