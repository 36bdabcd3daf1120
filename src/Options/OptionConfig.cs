using System;

namespace Quest.Schema.Common.Interfaces.Options
{
	/// <summary>
	/// Configuration flags of an <see cref="OptionInfo"/>.
	/// </summary>
	[Flags]
	public enum OptionConfig
	{
		None = 0,

		/// <summary>
		/// A value set to the option's default is still kept by <see cref="OptionsStorage"/>, so it
		/// overrides the target's value when the storage is applied.
		/// </summary>
		AlwaysAddValue = 1,
	}
}
