/*
 * Maps the two PairModelDDLScriptViews members to their captions in the
 * PairModelDDLScriptView.Names resources, through the CachedLocalizer GetLocalizedItem override.
 */
using System;
using Quest.Shared.Localization;
using Quest.Schema.Common.Interfaces.Viewer;

namespace Quest.Schema.Common.Interfaces.Localization.PairModelDDLScriptView
{
	public class PairModelDDLScriptViewNameLocalizer : CachedLocalizer<PairModelDDLScriptViews, string>
	{
		protected override string GetLocalizedItem(PairModelDDLScriptViews value)
		{
			switch (value)
			{
				case PairModelDDLScriptViews.AsForTargetVersion:
					return Quest.Schema.Common.Interfaces.Localization.Resources.PairModelDDLScriptView.Names.AsForTargetVersion;
				case PairModelDDLScriptViews.SeparatelyForEachVersion:
					return Quest.Schema.Common.Interfaces.Localization.Resources.PairModelDDLScriptView.Names.SeparatelyForEachVersion;
				// Any other value, such as a number cast to the enum, throws ApplicationException
				// rather than producing a fallback caption.
				default:
					throw new ApplicationException("Wrong logical branch.");
			}
		}
	}
}
