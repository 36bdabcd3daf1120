namespace Quest.Schema.Common.Interfaces.Model.Pair.Single.Mapping
{
	/// <summary>
	/// State of a row of a <see cref="MappingTable{T}"/>; stored as a byte, so keep the values
	/// stable.
	/// </summary>
	public enum MappingRowStates : byte
	{
		/// <summary> Row has no state yet. </summary>
		None = 0,
		/// <summary> Row was added and is not checked yet. </summary>
		New = 1,
		/// <summary> Added row whose target value was changed. </summary>
		NewChanged = 2,
		/// <summary> Source value occurs in the compared models. </summary>
		Used = 3,
		/// <summary> Source value does not occur in the compared models. </summary>
		NotUsed = 4,
		/// <summary> Source value occurs with other properties than the row was made for. </summary>
		SourcePropertyDifferent = 5,
		/// <summary> Row has no target value. </summary>
		TargetMappingValueNotDefined = 6,
	}
}
