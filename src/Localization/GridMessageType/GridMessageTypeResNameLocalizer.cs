/*
 * Maps the four GridMessageTypes members to their captions in the GridMessageType.Names resources,
 * through the CachedLocalizer GetLocalizedItem override. It is the translated counterpart of
 * GridMessageTypeRawNameLocalizer.
 */
using System;
using Quest.Shared.Localization;
using Quest.Schema.Common.Interfaces.Messaging;

namespace Quest.Schema.Common.Interfaces.Localization.GridMessageType
{
	public sealed class GridMessageTypeResNameLocalizer : CachedLocalizer<GridMessageTypes, string>
	{
		protected override string GetLocalizedItem(GridMessageTypes value)
		{
			switch (value)
			{
				case GridMessageTypes.Error:
					return Quest.Schema.Common.Interfaces.Localization.Resources.GridMessageType.Names.Error;
				case GridMessageTypes.Warning:
					return Quest.Schema.Common.Interfaces.Localization.Resources.GridMessageType.Names.Warning;
				case GridMessageTypes.Information:
					return Quest.Schema.Common.Interfaces.Localization.Resources.GridMessageType.Names.Information;
				case GridMessageTypes.SyntaxError:
					return Quest.Schema.Common.Interfaces.Localization.Resources.GridMessageType.Names.SyntaxError;
				// The raw localizer turns an undefined value into its digits. This one instead
				// throws ApplicationException for anything outside the four members.
				default:
					throw new ApplicationException("Wrong logical branch.");
			}
		}
	}
}
