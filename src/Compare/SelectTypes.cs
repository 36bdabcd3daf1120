namespace Quest.Schema.Common.Interfaces.Compare
{
	/// <summary>
	/// How an object came into the selection; stored as a byte, so keep the values stable.
	/// </summary>
	public enum SelectTypes : byte
	{
		/// <summary> Chosen by the user. </summary>
		Manually = 0,
		/// <summary> Pulled in as a dependency of a chosen object. </summary>
		ByDepend = 1,
	}
}
