using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.Actions.Contents;

namespace Quest.Schema.Common.Interfaces.Actions
{
	/// <summary>
	/// Common view of a saved action and of an action being edited.
	/// </summary>
	public interface IModelAction
	{
		/// <summary>
		/// Id of the action; -1 for an edited action that has no saved action yet.
		/// </summary>
		int Id { get; }

		ActionInfo Info { get; }

		ActionContent Content { get; }

		/// <summary>
		/// True while no saved action exists for it.
		/// </summary>
		bool IsNew { get; }

		IEnumerable<IModelAction> SubActions { get; }
	}
}
