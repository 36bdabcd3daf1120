namespace Quest.Schema.Common.Interfaces.Actions.Hierarchy
{
	/// <summary>
	/// Hierarchy descriptors that do not depend on a platform.
	/// </summary>
	public static class StaticHierarchyDescriptors
	{
		/// <summary>
		/// Descriptor of the action manager: it takes statements only.
		/// </summary>
		public static readonly IHierarchyDescriptor Manager = new ManagerHierarchyDescriptor();

		private sealed class ManagerHierarchyDescriptor : IHierarchyDescriptor
		{
			public bool AllowAddAction(ActionInfo info, IHierarchyDescriptor descriptor)
			{
				return descriptor.HierarchyType == ActionHierarchyTypes.Statement;
			}

			/// <summary>
			/// The manager has no parent, so it is never placed around one.
			/// </summary>
			public StatementParentAddTypes StatementParentAddType
			{
				get { return StatementParentAddTypes.None; }
			}

			public ActionHierarchyTypes HierarchyType
			{
				get { return ActionHierarchyTypes.Container; }
			}
		}
	}
}
