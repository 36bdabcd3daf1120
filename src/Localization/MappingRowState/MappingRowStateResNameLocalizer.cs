/*
 * Maps each MappingRowStates member to its caption in the MappingRowState.Names resources, through
 * the CachedLocalizer GetLocalizedItem override. It is the translated counterpart of
 * MappingRowStateRawNameLocalizer.
 */
using System;
using Quest.Shared.Localization;
using Quest.Schema.Common.Interfaces.Model.Pair.Single.Mapping;

namespace Quest.Schema.Common.Interfaces.Localization.MappingRowState
{
	public sealed class MappingRowStateResNameLocalizer : CachedLocalizer<MappingRowStates, string>
	{
		protected override string GetLocalizedItem(MappingRowStates value)
		{
			// Case order carries no meaning, since each label is a distinct constant. A member
			// added to MappingRowStates needs its own case and resource entry, or it reaches the
			// default branch.
			switch (value)
			{
				case MappingRowStates.New:
					return Quest.Schema.Common.Interfaces.Localization.Resources.MappingRowState.Names.New;
				case MappingRowStates.NewChanged:
					return Quest.Schema.Common.Interfaces.Localization.Resources.MappingRowState.Names.NewChanged;
				case MappingRowStates.None:
					return Quest.Schema.Common.Interfaces.Localization.Resources.MappingRowState.Names.None;
				case MappingRowStates.NotUsed:
					return Quest.Schema.Common.Interfaces.Localization.Resources.MappingRowState.Names.NotUsed;
				case MappingRowStates.SourcePropertyDifferent:
					return Quest.Schema.Common.Interfaces.Localization.Resources.MappingRowState.Names.SourcePropertyDifferent;
				case MappingRowStates.TargetMappingValueNotDefined:
					return Quest.Schema.Common.Interfaces.Localization.Resources.MappingRowState.Names.TargetMappingValueNotDefined;
				case MappingRowStates.Used:
					return Quest.Schema.Common.Interfaces.Localization.Resources.MappingRowState.Names.Used;
				// Undefined or unlisted values throw ApplicationException here, while the raw
				// localizer would return their name or digits.
				default:
					throw new ApplicationException("Wrong logical branch.");
			}
		}
	}
}
