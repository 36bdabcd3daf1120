/*
 * Turns a bool into a status caption: false gives the Custom resource text and true the Required
 * text. Every input therefore yields text and nothing throws.
 */
using Quest.Shared.Localization;

namespace Quest.Schema.Common.Interfaces.Localization.MappingRowStatus
{
	public sealed class MappingRowStatusResNameLocalizer : CachedLocalizer<bool, string>
	{
		protected override string GetLocalizedItem(bool value)
		{
			if (!value)
			{
				return Quest.Schema.Common.Interfaces.Localization.Resources.MappingRowStatus.Names.Custom;
			}
			else
			{
				return Quest.Schema.Common.Interfaces.Localization.Resources.MappingRowStatus.Names.Required;
			}
		}
	}
}
