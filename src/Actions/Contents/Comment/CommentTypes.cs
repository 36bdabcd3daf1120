namespace Quest.Schema.Common.Interfaces.Actions.Contents.Comment
{
	/// <summary>
	/// How a comment is written in a script.
	/// </summary>
	public enum CommentTypes
	{
		/// <summary>
		/// Not written.
		/// </summary>
		None = 0,
		/// <summary>
		/// Each line starts a line comment.
		/// </summary>
		SingleLine = 1,
		/// <summary>
		/// The text is enclosed in one block comment.
		/// </summary>
		MultiLine = 2,
	}
}
