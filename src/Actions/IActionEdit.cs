using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.Actions.Hierarchy;
using Quest.Schema.Common.Interfaces.Actions.Storages;

namespace Quest.Schema.Common.Interfaces.Actions
{
	/// <summary>
	/// Editable action: a new action to build or an existing one to change.
	/// </summary>
	public interface IActionEdit : IModelAction, IStoragesModelActionEdit
	{
		IActionEdit Parent { get; }

		/// <summary>
		/// Saved action; null until the edit of a new action is generated.
		/// </summary>
		ModelAction Action { get; }

		new IEnumerable<IActionEdit> SubActions { get; }

		int SubActionsCount { get; }

		/// <summary>
		/// Builds the saved action of a new edit from its content.
		/// </summary>
		void GenerateAction();

		void SetConfiguration(ActionConfigurations configuration, bool enable);

		IHierarchyDescriptor GetHierarchyDescriptor();

		/// <summary>
		/// Placement around its statement parent; 0 means the one of its hierarchy descriptor.
		/// </summary>
		StatementParentAddTypes StatementParentAddType { get; }

		EditableMessageList<int> Messages { get; }

		IActionEdit Clone(IActionEdit newParent);
	}
}
