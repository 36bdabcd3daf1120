using System;

namespace Quest.Schema.Common.Interfaces.Actions
{
	/// <summary>
	/// Behaviour flags of an action type (see ActionInfo).
	/// </summary>
	[Flags]
	public enum ActionConfiguration
	{
		None = 0,
		/// <summary>
		/// Actions of the type can hold sub-actions.
		/// </summary>
		SupportSubActions = 1,
		/// <summary>
		/// No automatic delimiter is written after actions of the type.
		/// </summary>
		IgnoreAutoDelimiters = 2,
		/// <summary>
		/// Automatic delimiters are written once for a run of actions of the type.
		/// </summary>
		GroupAutoDelimiters = 4,
	}
}
