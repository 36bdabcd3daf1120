namespace Quest.Schema.Common.Interfaces.Tree.Search
{
	/// <summary>
	/// Kind of a search path, written in front of it so the reader can pick its class.
	/// </summary>
	public enum SearchLevelsTypes : byte
	{
		/// <summary>SearchLevels&lt;int&gt;: levels named by id.</summary>
		Id = 0,
		/// <summary>SearchLevels&lt;string&gt;: levels named by name.</summary>
		Name = 1,
		/// <summary>SearchLink: levels given as direct links.</summary>
		DirectLink = 2,
	}
}
