namespace Quest.Schema.Common.Interfaces.Messaging
{
    /// <summary>
    /// Viewer of the messages of a container, keyed by <typeparamref name="T"/>.
    /// </summary>
    public interface IMessageContainerViewer<T>
    {
    }
}
