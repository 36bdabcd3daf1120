/*
 * Turns a CommentPrintTypes value into its display name, read from the CommentPrintType resource
 * names. It supplies the text through the GetLocalizedItem override declared by CachedLocalizer.
 */
using System;
using Quest.Shared.Localization;
using Quest.Schema.Common.Interfaces.Scripter;

namespace Quest.Schema.Common.Interfaces.Localization.CommentPrintType
{
	public sealed class CommentPrintTypeResNameLocalizer : CachedLocalizer<CommentPrintTypes, string>
	{
		protected override string GetLocalizedItem(CommentPrintTypes value)
		{
			switch (value)
			{
				case CommentPrintTypes.Automatic:
					return Quest.Schema.Common.Interfaces.Localization.Resources.CommentPrintType.Names.Automatic;

				case CommentPrintTypes.ForcedSingleLine:
					return Quest.Schema.Common.Interfaces.Localization.Resources.CommentPrintType.Names.ForcedSingleLine;

				case CommentPrintTypes.ForcedMultiLine:
					return Quest.Schema.Common.Interfaces.Localization.Resources.CommentPrintType.Names.ForcedMultiLine;

				// Values outside the three listed members, such as a number cast to the enum,
				// throw instead of returning a fallback text.
				default:
					throw new ApplicationException("Not localized action type detected");
			}
		}
	}
}
