using System.Collections.Generic;

namespace Quest.Schema.Common.Interfaces.Actions
{
	/// <summary>
	/// Read access to a set of saved actions, top-level actions enumerated in order.
	/// </summary>
	public interface IActionContainer : IEnumerable<ModelAction>
	{
		/// <summary>
		/// Id the next added action gets.
		/// </summary>
		int NextActionIndex { get; }

		/// <summary>
		/// Looks up a top-level action by id.
		/// </summary>
		bool TryGetPrimaryAction(int actionId, out ModelAction action);
	}
}
