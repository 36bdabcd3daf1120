/*
 * Maps the six MessageTypes members to captions in the MessageType.Names resources, through the
 * CachedLocalizer GetLocalizedItem override. It is the translated counterpart of
 * MessageTypeRawNameLocalizer.
 */
using System;
using Quest.Shared.Localization;
using Quest.Schema.Common.Interfaces.Messaging;

namespace Quest.Schema.Common.Interfaces.Localization.MessageType.Name
{
	public class MessageTypeResNameLocalizer : CachedLocalizer<MessageTypes, string>
	{
		protected override string GetLocalizedItem(MessageTypes value)
		{
			// Besides the three kinds shared with the GridMessageTypes switch, this one also
			// covers Success, CoreError and FileNotFound.
			switch (value)
			{
				case MessageTypes.Error:
					return Quest.Schema.Common.Interfaces.Localization.Resources.MessageType.Names.Error;
				case MessageTypes.Warning:
					return Quest.Schema.Common.Interfaces.Localization.Resources.MessageType.Names.Warning;
				case MessageTypes.Information:
					return Quest.Schema.Common.Interfaces.Localization.Resources.MessageType.Names.Information;
				case MessageTypes.Success:
					return Quest.Schema.Common.Interfaces.Localization.Resources.MessageType.Names.Success;
				case MessageTypes.CoreError:
					return Quest.Schema.Common.Interfaces.Localization.Resources.MessageType.Names.CoreError;
				case MessageTypes.FileNotFound:
					return Quest.Schema.Common.Interfaces.Localization.Resources.MessageType.Names.FileNotFound;
				// Any value outside the six, such as a number cast to MessageTypes, throws
				// ApplicationException.
				default:
					throw new ApplicationException("Wrong logical branch.");
			}
		}
	}
}
