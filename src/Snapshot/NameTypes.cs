namespace Quest.Schema.Common.Interfaces.Snapshot
{
	/// <summary>
	/// Kinds of names kept in the vocabulary of a snapshot, used to ask a granular load for names
	/// of a kind. Stored as a byte, so keep the values stable.
	/// </summary>
	public enum NameTypes : byte
	{
		/// <summary> Names of schema objects. </summary>
		Object = 0,
		/// <summary> Names of object owners. </summary>
		Owner = 1,
		/// <summary> Names of data types. </summary>
		Type = 2,
	}
}
