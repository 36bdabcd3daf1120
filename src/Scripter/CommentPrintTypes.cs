namespace Quest.Schema.Common.Interfaces.Scripter
{
    /// <summary>
    /// How generated comments are printed: as their text needs, or always as single-line or
    /// multi-line comments.
    /// </summary>
    public enum CommentPrintTypes
    {
        Automatic = 0,
        ForcedSingleLine = 1,
        ForcedMultiLine = 2,
    }
}
