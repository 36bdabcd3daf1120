namespace Quest.Schema.Common.Interfaces.Compare
{
	/// <summary>
	/// Kind of change reported by <see cref="SelectedObjectController"/>.
	/// </summary>
	public enum SelectedObjectControllerChangeType
	{
		/// <summary> Objects were added to the selection. </summary>
		Select = 0,
		/// <summary> Objects were removed from the selection. </summary>
		Clear = 1,
	}
}
