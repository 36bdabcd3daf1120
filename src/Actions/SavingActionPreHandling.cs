namespace Quest.Schema.Common.Interfaces.Actions
{
	/// <summary>
	/// Decides how an action edit is saved; called before the action is saved.
	/// </summary>
	public delegate SavingActionStatuses SavingActionPreHandling(IActionEdit actionEdit);
}
