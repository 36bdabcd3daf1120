/*
 * Maps each CompareStatuses value to a caption from the CompareStatus.OverviewNames resources. It
 * uses the same seven-case switch as CompareStatusNameLocalizer but reads a different resource
 * set.
 */
using System;
using Quest.Shared.Localization;
using Quest.Schema.Common.Interfaces.Compare;

namespace Quest.Schema.Common.Interfaces.Localization.CompareStatus
{
	public class CompareStatusOverviewNameLocalizer : CachedLocalizer<CompareStatuses, string>
	{
		protected override string GetLocalizedItem(CompareStatuses value)
		{
			switch (value)
			{
				// None returns the Total caption rather than a None entry. It is the one case
				// where the returned name differs from the member name.
				case CompareStatuses.None:
					return Quest.Schema.Common.Interfaces.Localization.Resources.CompareStatus.OverviewNames.Total;
				case CompareStatuses.Equal:
					return Quest.Schema.Common.Interfaces.Localization.Resources.CompareStatus.OverviewNames.Equal;
				case CompareStatuses.NonEqual:
					return Quest.Schema.Common.Interfaces.Localization.Resources.CompareStatus.OverviewNames.NonEqual;
				case CompareStatuses.Added:
					return Quest.Schema.Common.Interfaces.Localization.Resources.CompareStatus.OverviewNames.Added;
				case CompareStatuses.Removed:
					return Quest.Schema.Common.Interfaces.Localization.Resources.CompareStatus.OverviewNames.Removed;
				case CompareStatuses.Ignored:
					return Quest.Schema.Common.Interfaces.Localization.Resources.CompareStatus.OverviewNames.Ignored;
				case CompareStatuses.Incomparable:
					return Quest.Schema.Common.Interfaces.Localization.Resources.CompareStatus.OverviewNames.Incomparable;
				// Unlisted values, such as a number cast to the enum, throw ApplicationException.
				default:
					throw new ApplicationException("Wrong logical branch.");
			}
		}
	}
}
