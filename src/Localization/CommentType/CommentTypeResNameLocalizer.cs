/*
 * Turns a CommentTypes value into its display name from the CommentType resource names, through
 * the CachedLocalizer GetLocalizedItem override.
 */
using System;
using Quest.Shared.Localization;
using Quest.Schema.Common.Interfaces.Actions.Contents.Comment;

namespace Quest.Schema.Common.Interfaces.Localization.CommentType
{
	public sealed class CommentTypeResNameLocalizer : CachedLocalizer<CommentTypes, string>
	{
		protected override string GetLocalizedItem(CommentTypes value)
		{
			switch (value)
			{
				// None has its own resource entry rather than an empty string, so it returns text
				// like the other two kinds.
				case CommentTypes.None:
					return Quest.Schema.Common.Interfaces.Localization.Resources.CommentType.Names.None;

				case CommentTypes.SingleLine:
					return Quest.Schema.Common.Interfaces.Localization.Resources.CommentType.Names.SingleLine;

				case CommentTypes.MultiLine:
					return Quest.Schema.Common.Interfaces.Localization.Resources.CommentType.Names.MultiLine;

				default:
					throw new ApplicationException("Not localized action type detected");
			}
		}
	}
}
