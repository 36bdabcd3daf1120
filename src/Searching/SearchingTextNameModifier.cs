namespace Quest.Schema.Common.Interfaces.Searching
{
	/// <summary>
	/// How a searched name text is matched against object names.
	/// </summary>
	public enum SearchingTextNameModifier
	{
		None = 0,
		StartsWith = 1,
		EndsWith = 2,
		Contains = 3,
		ExactMatch = 4,
	}
}
