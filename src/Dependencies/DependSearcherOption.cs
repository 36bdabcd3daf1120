using System;

namespace Quest.Schema.Common.Interfaces.Dependencies
{
	/// <summary>
	/// How the dependencies of objects are searched.
	/// </summary>
	[Flags]
	public enum DependSearcherOption
	{
		None = 0,

		/// <summary>
		/// Dependencies are followed down to objects that depend on nothing.
		/// </summary>
		SearchToIndependent = 1,
	}
}
