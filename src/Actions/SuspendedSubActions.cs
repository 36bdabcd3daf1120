namespace Quest.Schema.Common.Interfaces.Actions
{
	/// <summary>
	/// List of a SuspendedActionCollection that receives added actions.
	/// </summary>
	public enum SuspendedSubActions
	{
		/// <summary>
		/// Ordinary suspended actions.
		/// </summary>
		Actions = 0,
		/// <summary>
		/// Actions added while the save handler runs.
		/// </summary>
		SaveHandlingActions = 1,
	}
}
