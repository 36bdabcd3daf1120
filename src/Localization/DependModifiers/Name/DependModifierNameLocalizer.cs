/*
 * Maps a raw uint modifier code to its display name from the DependModifiers.Names resources,
 * through the CachedLocalizer GetLocalizedItem override.
 */
using System;
using Quest.Shared.Localization;

namespace Quest.Schema.Common.Interfaces.Localization.DependModifiers.Name
{
	public class DependModifierNameLocalizer : CachedLocalizer<uint, string>
	{
		protected override string GetLocalizedItem(uint value)
		{
			// Only the six exact codes listed match. For example, 5 returns the Soft name, while 7
			// or any other unlisted code, including 0, reaches the default branch and throws.
			switch (value)
			{
				case 2048:
					return Quest.Schema.Common.Interfaces.Localization.Resources.DependModifiers.Names.Broken;

				case 3:
					return Quest.Schema.Common.Interfaces.Localization.Resources.DependModifiers.Names.Strong;
					
				case 5:
					return Quest.Schema.Common.Interfaces.Localization.Resources.DependModifiers.Names.Soft;
					
				case 16:
					return Quest.Schema.Common.Interfaces.Localization.Resources.DependModifiers.Names.Property;
					
				case 32:
					return Quest.Schema.Common.Interfaces.Localization.Resources.DependModifiers.Names.Snapshot;
					
				case 8:
					return Quest.Schema.Common.Interfaces.Localization.Resources.DependModifiers.Names.Text;

				default:
					throw new ApplicationException("Wrong logical branch.");
			}
		}
	}
}
