/*
 * Returns the MappingRowStates member name from ToString, through the CachedLocalizer
 * GetLocalizedItem override. The name is untranslated, and an undefined value gives its digits
 * instead of throwing.
 */
using Quest.Shared.Localization;
using Quest.Schema.Common.Interfaces.Model.Pair.Single.Mapping;

namespace Quest.Schema.Common.Interfaces.Localization.MappingRowState
{
	public sealed class MappingRowStateRawNameLocalizer : CachedLocalizer<MappingRowStates, string>
	{
		protected override string GetLocalizedItem(MappingRowStates value)
		{
			return value.ToString();
		}
	}
}
