/*
 * Maps the same six uint codes as DependModifierNameLocalizer to the
 * DependModifiers.ToolStripNames resource entries instead of Names. The two switches therefore
 * need identical case lists to stay in step.
 */
using System;

using Quest.Shared.Localization;

namespace Quest.Schema.Common.Interfaces.Localization.DependModifiers.Name
{
	public class DependModifierToolStripNameLocalizer : CachedLocalizer<uint, string>
	{
		protected override string GetLocalizedItem(uint value)
		{
			// Matching is on exact values: 2048 returns the Broken entry, but a code not in the
			// list, such as 0, throws ApplicationException.
			switch (value)
			{
				case 2048:
					return Quest.Schema.Common.Interfaces.Localization.Resources.DependModifiers.ToolStripNames.Broken;

				case 3:
					return Quest.Schema.Common.Interfaces.Localization.Resources.DependModifiers.ToolStripNames.Strong;

				case 5:
					return Quest.Schema.Common.Interfaces.Localization.Resources.DependModifiers.ToolStripNames.Soft;

				case 16:
					return Quest.Schema.Common.Interfaces.Localization.Resources.DependModifiers.ToolStripNames.Property;

				case 32:
					return Quest.Schema.Common.Interfaces.Localization.Resources.DependModifiers.ToolStripNames.Snapshot;

				case 8:
					return Quest.Schema.Common.Interfaces.Localization.Resources.DependModifiers.ToolStripNames.Text;

				default:
					throw new ApplicationException("Wrong logical branch.");
			}
		}
	}
}
