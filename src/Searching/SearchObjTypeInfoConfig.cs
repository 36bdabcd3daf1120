namespace Quest.Schema.Common.Interfaces.Searching
{
	/// <summary>
	/// Settings of a searched object type.
	/// </summary>
	public enum SearchObjTypeInfoConfig
	{
		None = 0,
	}
}
