namespace Quest.Schema.Common.Interfaces.Actions.Hierarchy
{
	/// <summary>
	/// Level of a hierarchy descriptor.
	/// </summary>
	public enum ActionHierarchyTypes
	{
		/// <summary>
		/// An action that can stand alone in a script.
		/// </summary>
		Statement = 0,
		/// <summary>
		/// A part of a statement that cannot stand alone.
		/// </summary>
		Clause = 1,
		/// <summary>
		/// The action manager, which holds statements.
		/// </summary>
		Container = 2,
	}
}
