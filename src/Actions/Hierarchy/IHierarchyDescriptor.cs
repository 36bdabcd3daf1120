namespace Quest.Schema.Common.Interfaces.Actions.Hierarchy
{
	/// <summary>
	/// Place of an action, or of the action manager, in the action hierarchy.
	/// </summary>
	public interface IHierarchyDescriptor
	{
		/// <summary>
		/// Whether an action of the info with the descriptor can be added directly under the
		/// owner of this descriptor.
		/// </summary>
		bool AllowAddAction(ActionInfo info, IHierarchyDescriptor descriptor);

		/// <summary>
		/// Where the action goes, around its statement parent, when that parent cannot hold it.
		/// </summary>
		StatementParentAddTypes StatementParentAddType { get; }

		ActionHierarchyTypes HierarchyType { get; }
	}
}
