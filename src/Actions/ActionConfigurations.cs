using System;

namespace Quest.Schema.Common.Interfaces.Actions
{
	/// <summary>
	/// Flags of a single action, kept in its content.
	/// </summary>
	[Flags]
	public enum ActionConfigurations : byte
	{
		None = 0,
		/// <summary>
		/// The action opens a group of actions.
		/// </summary>
		BeginGroup = 1,
		/// <summary>
		/// The action closes a group of actions.
		/// </summary>
		EndGroup = 2,
	}
}
