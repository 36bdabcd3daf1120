namespace Quest.Schema.Common.Interfaces.Snapshot
{
	/// <summary>
	/// How much of a schema a snapshot is loaded with.
	/// </summary>
	public enum SnapshotLoadTypes
	{
		/// <summary>
		/// Not stated.
		/// </summary>
		None = 0,

		/// <summary>
		/// Every object is loaded.
		/// </summary>
		FullLoad = 1,

		/// <summary>
		/// Only the objects named by the granular load objects are loaded.
		/// </summary>
		GranularLoad = 2,
	}
}
