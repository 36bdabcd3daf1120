/*
 * Maps each of the three NullToNotNullValueStrategies members to its caption in the
 * NullToNotNullValueStrategy.Names resources, through the CachedLocalizer GetLocalizedItem
 * override.
 */
using System;
using Quest.Shared.Localization;
using Quest.Schema.Common.Interfaces.Options;

namespace Quest.Schema.Common.Interfaces.Localization.NullToNotNullValueStrategy
{
	public sealed class NullToNotNullValueStrategiesNameLocalizer : CachedLocalizer<NullToNotNullValueStrategies, string>
	{
		protected override string GetLocalizedItem(NullToNotNullValueStrategies value)
		{
			// Each member has exactly one case. A member added to the enum needs a case and
			// resource entry here, because without them it falls to the default branch and throws
			// ApplicationException.
			switch (value)
			{
				case NullToNotNullValueStrategies.IgnoreFillingNullValues:
					return Quest.Schema.Common.Interfaces.Localization.Resources.NullToNotNullValueStrategy.Names.IgnoreFillingNullValues;
				case NullToNotNullValueStrategies.UseColumnDefaultOrTypeDefaultConstantIfPossible:
					return Quest.Schema.Common.Interfaces.Localization.Resources.NullToNotNullValueStrategy.Names.UseColumnDefaultOrTypeDefaultConstantIfPossible;
				case NullToNotNullValueStrategies.UseColumnDefaultOrTypeDefaultConstantOrPlaceHolder:
					return Quest.Schema.Common.Interfaces.Localization.Resources.NullToNotNullValueStrategy.Names.UseColumnDefaultOrTypeDefaultConstantOrPlaceHolder;
				default:
					throw new ApplicationException("Wrong logical branch.");
			}
		}
	}
}
