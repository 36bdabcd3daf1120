namespace Quest.Schema.Common.Interfaces.Actions.Hierarchy
{
	/// <summary>
	/// Where an action is saved relative to the statement it was suspended in.
	/// </summary>
	public enum StatementParentAddTypes
	{
		/// <summary>
		/// Not set.
		/// </summary>
		None = 0,
		/// <summary>
		/// Saved before the statement.
		/// </summary>
		Previous = 1,
		/// <summary>
		/// Saved after the statement.
		/// </summary>
		Post = 2,
	}
}
