using Quest.Schema.Common.Interfaces.Tree.Search;

namespace Quest.Schema.Common.Interfaces.Actions
{
	/// <summary>
	/// Edit of an action on a schema object.
	/// </summary>
	public interface IDDLActionEdit : IActionEdit
	{
		/// <summary>
		/// Object of the action; null until it is set.
		/// </summary>
		SearchLevels<string> Obj { get; }

		void SetObject(SearchLevels<string> obj);
	}
}
