namespace Quest.Schema.Common.Interfaces.Actions
{
	/// <summary>
	/// Edit of an action on a schema object.
	/// </summary>
	public interface IDDLActionEdit : IActionEdit
	{
	}
}
