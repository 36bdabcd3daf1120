/*
 * Gives the caption for a SearchingTextNameModifier from a single shared object. The private
 * constructor leaves the static Instance field as the only instance, and Localize is overridden
 * directly.
 */
using System;
using Quest.Shared.Localization;
using Quest.Schema.Common.Interfaces.Searching;

namespace Quest.Schema.Common.Interfaces.Localization.SearchingTextNameModifiers
{
	public class SearchingTextNameModifiersResNameLocalizer : Localizer<SearchingTextNameModifier, string>
	{
		public static readonly SearchingTextNameModifiersResNameLocalizer Instance = new SearchingTextNameModifiersResNameLocalizer();

		private SearchingTextNameModifiersResNameLocalizer()
		{ }

		public override string Localize(SearchingTextNameModifier value)
		{
			switch (value)
			{
				// None returns an empty string rather than resource text, so no modifier word is
				// produced for it. The other four members read the
				// SearchingTextNameModifiers.Names resources.
				case SearchingTextNameModifier.None:
					return string.Empty;
				case SearchingTextNameModifier.StartsWith:
					return Quest.Schema.Common.Interfaces.Localization.Resources.SearchingTextNameModifiers.Names.StartsWith;
				case SearchingTextNameModifier.EndsWith:
					return Quest.Schema.Common.Interfaces.Localization.Resources.SearchingTextNameModifiers.Names.EndsWith;
				case SearchingTextNameModifier.Contains:
					return Quest.Schema.Common.Interfaces.Localization.Resources.SearchingTextNameModifiers.Names.Contains;
				case SearchingTextNameModifier.ExactMatch:
					return Quest.Schema.Common.Interfaces.Localization.Resources.SearchingTextNameModifiers.Names.ExactMatch;
				// Unlisted values, such as a number cast to the enum, throw ApplicationException.
				default:
					throw new ApplicationException("Wrong logical branch.");
			}
		}
	}
}
