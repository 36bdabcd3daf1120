using System.Collections.Generic;
using System.IO;

namespace Quest.Schema.Common.Interfaces.Actions
{
	/// <summary>
	/// Read access to a set of saved actions, top-level actions enumerated in order.
	/// </summary>
	public interface IActionContainer : IEnumerable<ModelAction>
	{
		/// <summary>
		/// Number of top-level actions.
		/// </summary>
		int Count { get; }

		/// <summary>
		/// Id the next added action gets.
		/// </summary>
		int NextActionIndex { get; }

		/// <summary>
		/// Looks up a top-level action by id.
		/// </summary>
		bool TryGetPrimaryAction(int actionId, out ModelAction action);

		/// <summary>
		/// Looks up an action by id at any nesting level.
		/// </summary>
		bool TryGetAction(int actionId, out ModelAction action);

		/// <summary>
		/// Looks up the top-level action that is, or contains, the action with the id.
		/// </summary>
		bool TryGetPrimaryActionForAction(int actionId, out ModelAction action);

		void Serialize(BinaryWriter writer);

		void Deserialize(BinaryReader reader);
	}
}
