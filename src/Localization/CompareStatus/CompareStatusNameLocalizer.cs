/*
 * Maps each CompareStatuses value to the display name held in the CompareStatus.Names resources.
 * CompareStatusOverviewNameLocalizer maps the same seven members to OverviewNames instead, so the
 * two switches have to change together.
 */
using System;
using Quest.Shared.Localization;
using Quest.Schema.Common.Interfaces.Compare;

namespace Quest.Schema.Common.Interfaces.Localization.CompareStatus
{
	public class CompareStatusNameLocalizer : CachedLocalizer<CompareStatuses, string>
	{
		protected override string GetLocalizedItem(CompareStatuses value)
		{
			switch (value)
			{
				case CompareStatuses.None:
					return Quest.Schema.Common.Interfaces.Localization.Resources.CompareStatus.Names.None;
				case CompareStatuses.Equal:
					return Quest.Schema.Common.Interfaces.Localization.Resources.CompareStatus.Names.Equal;
				case CompareStatuses.NonEqual:
					return Quest.Schema.Common.Interfaces.Localization.Resources.CompareStatus.Names.NonEqual;
				case CompareStatuses.Added:
					return Quest.Schema.Common.Interfaces.Localization.Resources.CompareStatus.Names.Added;
				case CompareStatuses.Removed:
					return Quest.Schema.Common.Interfaces.Localization.Resources.CompareStatus.Names.Removed;
				case CompareStatuses.Ignored:
					return Quest.Schema.Common.Interfaces.Localization.Resources.CompareStatus.Names.Ignored;
				case CompareStatuses.Incomparable:
					return Quest.Schema.Common.Interfaces.Localization.Resources.CompareStatus.Names.Incomparable;
				// Any value outside the seven members, such as a number cast to the enum, throws
				// ApplicationException rather than yielding text.
				default:
					throw new ApplicationException("Wrong logical branch.");
			}
		}
	}
}
