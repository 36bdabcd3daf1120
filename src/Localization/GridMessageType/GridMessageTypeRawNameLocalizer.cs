/*
 * Returns the GridMessageTypes member name via ToString, untranslated; an undefined value yields
 * its digits rather than throwing.
 */
using Quest.Shared.Localization;
using Quest.Schema.Common.Interfaces.Messaging;

namespace Quest.Schema.Common.Interfaces.Localization.GridMessageType
{
	public class GridMessageTypeRawNameLocalizer : Localizer<GridMessageTypes, string>
	{
		public override string Localize(GridMessageTypes value)
		{
			return value.ToString();
		}
	}
}
