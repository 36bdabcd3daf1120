/*
 * Returns the MessageTypes member name from ToString, untranslated; an undefined value yields its
 * digits rather than an exception.
 */
using Quest.Shared.Localization;
using Quest.Schema.Common.Interfaces.Messaging;

namespace Quest.Schema.Common.Interfaces.Localization.MessageType.Name
{
	public class MessageTypeRawNameLocalizer : Localizer<MessageTypes, string>
	{
		public override string Localize(MessageTypes value)
		{
			return value.ToString();
		}
	}
}
