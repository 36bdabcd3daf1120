namespace Quest.Schema.Common.Interfaces.Actions
{
	/// <summary>
	/// Answer of the save handler for an action being saved.
	/// </summary>
	public enum SavingActionStatuses
	{
		/// <summary>
		/// The action is saved with its suspended actions.
		/// </summary>
		Save = 0,
		/// <summary>
		/// Only the actions suspended around the action are saved, not the action itself.
		/// </summary>
		SavePreviousAndPostActionsOnly = 1,
		/// <summary>
		/// Nothing is saved.
		/// </summary>
		NoSave = 2,
	}
}
