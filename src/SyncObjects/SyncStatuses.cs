namespace Quest.Schema.Common.Interfaces.SyncObjects
{
	/// <summary>
	/// Whether an object is taken into the synchronization; stored as a byte.
	/// </summary>
	public enum SyncStatuses : byte
	{
		Synchronized = 0,
		NotSynchronized = 1,
	}
}
