namespace Quest.Schema.Common.Interfaces.Messaging
{
    /// <summary>
    /// Kind of a message shown in a grid.
    /// </summary>
    public enum GridMessageTypes
    {
        Error,
        Warning,
        Information,
        SyntaxError
    }
}
