/*
 * Returns the resource caption for each of the two FolderPositions values, overriding Localize
 * directly rather than going through a GetLocalizedItem override.
 */
using System;
using Quest.Shared.Localization;
using Quest.Schema.Common.Interfaces.Viewer.Template;

namespace Quest.Schema.Common.Interfaces.Localization.FolderPosition.Name
{
	public class FolderPositionNameLocalizer : Localizer<FolderPositions, string>
	{
		public override string Localize(FolderPositions value)
		{
			switch (value)
			{
				case FolderPositions.FoldersAboveItems:
					return Quest.Schema.Common.Interfaces.Localization.Resources.FolderPosition.Names.FoldersAbove;
				case FolderPositions.FoldersUnderItems:
					return Quest.Schema.Common.Interfaces.Localization.Resources.FolderPosition.Names.FoldersUnder;
				// Any other value, such as a number cast to the enum, throws.
				default:
					throw new ApplicationException("Wrong logical branch.");
			}
		}
	}
}
