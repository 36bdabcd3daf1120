using System;
using System.Collections.Generic;
using System.Text;

using Quest.Shared.Decorators.Values;
using Quest.Shared.Localization;

using Quest.Schema.Common.Interfaces.Messaging;

namespace Quest.Schema.Common.Interfaces.Localization.Messaging
{
	/// <summary>
	/// Builds message text by taking a template chosen by the message's Info.Index and substituting
	/// each argument's localized value for its placeholder name.
	/// </summary>
	public class MessageLocalizer : Localizer<Message, string>
	{
		/// <summary>
		/// The first lookup picks a value localizer by argument kind; the second lookup formats the
		/// value with it.
		/// </summary>
		private readonly Localizer<MessageArgumentInfo, Localizer<IValue, string>> m_argumentLocalizers;

		public MessageLocalizer(Localizer<MessageArgumentInfo, Localizer<IValue, string>> argumentLocalizers)
		{
			// Required up front so that Localize never fails later on a missing argument
			// localizer.
			if (argumentLocalizers == null)
			{
				throw new ArgumentNullException("argumentLocalizers");
			}

			m_argumentLocalizers = argumentLocalizers;
		}

		public Localizer<MessageArgumentInfo, Localizer<IValue, string>> ArgumentLocalizers
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_argumentLocalizers; }
		}

		/// <summary>
		/// Sealed so that subclasses change only the template choice and never the substitution
		/// logic.
		/// </summary>
		public sealed override string Localize(Message value)
		{
			// A null message yields null, not an empty string, so callers can tell the two apart.
			if (value == null)
			{
				return null;
			}

			StringBuilder stringBuilder = new StringBuilder(GetMessageTemplate(value.Info));

			// Arguments are applied in enumeration order. StringBuilder.Replace swaps every
			// occurrence, so a placeholder used twice is filled twice. If a substituted value
			// itself contains a later placeholder name, that text is replaced as well.
			foreach (KeyValuePair<MessageArgumentInfo, IValue> argument in value.Arguments)
			{
				// Each argument is formatted by the localizer chosen for its own kind, so
				// different argument types can be rendered differently.
				string argumentValueMessage = m_argumentLocalizers.Localize(argument.Key).Localize(argument.Value);
				// A placeholder with no matching argument stays in the output as literal text.
				stringBuilder.Replace(argument.Key.MessageReplaceName, argumentValueMessage);
			}

			return stringBuilder.ToString();
		}

		/// <summary>
		/// Virtual so that a subclass can supply other templates; the result must not be null,
		/// since it seeds the StringBuilder.
		/// </summary>
		protected virtual string GetMessageTemplate(MessageInfo info)
		{
			// A missing info yields a visible marker text in place of throwing.
			if (info == null)
			{
				return "!!!Message templete not found!!!";
			}

			// Each index selects one resource template; the grouping of the cases follows the
			// resource classes.
			switch (info.Index)
			{
				case 16777217:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.ScriptParser.SyntaxError;

				case 16777218:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.ScriptParser.DifferentCountOfForeignKeyColumns;

				case 16777220:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.ScriptParser.IncorrectSyntax;

				case 16777219:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.ScriptParser.IncorrectPropertySyntax;
				
				case 50331649:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.Validation.PropertyOutOfRange;
				
				case 50331650:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.Validation.UnknownActionForServerVersion;

				case 50331651:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.Validation.UnknownPropertyForServerVersion;

				case 100663297:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.Behaviour.ObjectDoesNotExists;

				case 100663298:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.Behaviour.ObjectAlreadyExists;
				
				case 67108866:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.Synchronizer.TableRecreate;

				case 67108865:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.Synchronizer.TableDrop;

				case 67108867:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.Synchronizer.ColumnDrop;

				case 67108869:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.Synchronizer.CannotSynchronize;

				case 67108870:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.Synchronizer.StubInsteadEncrypted;

				case 67108873:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.Synchronizer.DropEncrypted;

				case 67108871:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.Synchronizer.RequiredObjectNotExists;

				case 67108872:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.Synchronizer.RequiredObjectAlreadyUsed;

				case 67108868:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.Synchronizer.RequiredObjectAlreadyUsedWithUsedBy;

				case 67108874:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.Synchronizer.CannotSynchronizeFromHigherVersion;

				case 67108876:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.Synchronizer.LosingDataNotAllowUpdate;

				case 67108875:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.Synchronizer.LosingData;

				case 33554433:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.ScriptGenerator.RuntimeError;

				case 285212673:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.CompatibilityChecker.ObjectNotSupportedForThisServer;

				case 285212674:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.CompatibilityChecker.PropertyNotSupportedForThisServer;

				case 285212675:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.CompatibilityChecker.SourceObjectTypeNotSupportedForThisServer;

				case 285212676:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.CompatibilityChecker.ReferenceToNotSupportedObject;

				case 285212677:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.CompatibilityChecker.ReferenceToNotSupportedSystemType;

				case 201326593:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.Compare.BrokenObjectExcludedFromCompare;

				case 201326594:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.Compare.SmartCompareFailed;

				case 150994945:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.SourcesLoader.BodyNormalizationFailed;

				case 150994946:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.SourcesLoader.BodyReadDependenciesFailed;

				// An index with no case throws. Registering a new message therefore needs a case
				// here too.
				default:
					throw new ApplicationException("Wrong logical branch.");
			}
		}
	}
}
