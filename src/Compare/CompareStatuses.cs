namespace Quest.Schema.Common.Interfaces.Compare
{
	/// <summary>
	/// Result of comparing one object (None to Incomparable) and state of a node of the compare
	/// tree (Normal to ShouldBeNeitherSynchronized). Values are plain, not flags; stored as a byte,
	/// so keep them stable.
	/// </summary>
	public enum CompareStatuses : byte
	{
		/// <summary> Not compared; in overviews it stands for the total. </summary>
		None = 0,
		/// <summary> Object is the same in source and target. </summary>
		Equal = 1,
		/// <summary> Object exists in both and differs. </summary>
		NonEqual = 2,
		/// <summary> Object exists only in source. </summary>
		Added = 3,
		/// <summary> Object exists only in target. </summary>
		Removed = 4,
		/// <summary> Object is excluded from the comparison. </summary>
		Ignored = 5,
		/// <summary> Object can not be compared. </summary>
		Incomparable = 6,

		/// <summary> Node holds no difference. </summary>
		Normal = 7,
		/// <summary> Node holds a difference of its own. </summary>
		DifferenceExists = 8,
		/// <summary> Node differs only through an object it depends on. </summary>
		DependencyDifferenceExists = 9,
		/// <summary> Difference of the node is resolved. </summary>
		Resolved = 10,
		/// <summary> State of the node is not known yet. </summary>
		Undefined = 11,
		/// <summary> Node must be synchronized in neither direction. </summary>
		ShouldBeNeitherSynchronized = 12,
	}
}
