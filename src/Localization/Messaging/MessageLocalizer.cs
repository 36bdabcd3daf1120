/*
 * Builds the display text of a Message. A template string is chosen from the index of the
 * message's MessageInfo, then each argument's value is localized and substituted for that
 * argument's placeholder name. Argument formatting is delegated to a localizer of localizers,
 * supplied at construction, which picks a value localizer for each MessageArgumentInfo. Localize
 * is sealed, so a subclass can change only how templates are found, by overriding the virtual
 * GetMessageTemplate.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Quest.Shared.Decorators.Values;
using Quest.Shared.Localization;

using Quest.Schema.Common.Interfaces.Messaging;

namespace Quest.Schema.Common.Interfaces.Localization.Messaging
{
	public class MessageLocalizer : Localizer<Message, string>
	{
		/// <summary>
		/// Two-level lookup: for an argument's MessageArgumentInfo, the outer localizer returns the
		/// localizer that formats that argument's IValue. It is set once in the constructor and
		/// never replaced.
		/// </summary>
		private readonly Localizer<MessageArgumentInfo, Localizer<IValue, string>> m_argumentLocalizers;

		/// <summary>
		/// Rejects a null argumentLocalizers at construction, so Localize can use the field without
		/// checking it.
		/// </summary>
		public MessageLocalizer(Localizer<MessageArgumentInfo, Localizer<IValue, string>> argumentLocalizers)
		{
			if (argumentLocalizers == null)
			{
				throw new ArgumentNullException("argumentLocalizers");
			}

			m_argumentLocalizers = argumentLocalizers;
		}

		/// <summary>
		/// Exposes the same instance passed to the constructor. DebuggerStepThrough on the getter
		/// makes the debugger step over it.
		/// </summary>
		public Localizer<MessageArgumentInfo, Localizer<IValue, string>> ArgumentLocalizers
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_argumentLocalizers; }
		}

		/// <summary>
		/// A null message yields null rather than an exception. Otherwise the template seeds a
		/// StringBuilder, and every argument is processed in the order Arguments enumerates them.
		/// </summary>
		public sealed override string Localize(Message value)
		{
			if (value == null)
			{
				return null;
			}

			StringBuilder stringBuilder = new StringBuilder(GetMessageTemplate(value.Info));

			foreach (KeyValuePair<MessageArgumentInfo, IValue> argument in value.Arguments)
			{
				// The outer localizer must return a non-null value localizer for every argument
				// key, or the chained Localize call fails with NullReferenceException.
				string argumentValueMessage = m_argumentLocalizers.Localize(argument.Key).Localize(argument.Value);
				// StringBuilder.Replace swaps every occurrence, so a template naming the same
				// placeholder twice gets both filled. A placeholder absent from the template
				// leaves the text unchanged. Each replacement works on the text built so far, so a
				// value inserted earlier that contains a later argument's placeholder name is
				// replaced as well. A null or empty MessageReplaceName makes Replace throw.
				stringBuilder.Replace(argument.Key.MessageReplaceName, argumentValueMessage);
			}

			return stringBuilder.ToString();
		}

		/// <summary>
		/// Returns the raw template for a message index. It is virtual, so a subclass can supply
		/// templates for further indexes.
		/// </summary>
		protected virtual string GetMessageTemplate(MessageInfo info)
		{
			// A missing MessageInfo returns a visible marker string instead of throwing, so
			// Localize still produces text.
			if (info == null)
			{
				return "!!!Message templete not found!!!";
			}

			// Case labels must be compile-time constants, so every CommonMessages.Indexes member
			// used here is a constant, and two indexes with the same value would not compile.
			// Supporting a new index takes a case plus its resource entry.
			switch (info.Index)
			{
				case CommonMessages.Indexes.Parser.SyntaxError:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.ScriptParser.SyntaxError;

				case CommonMessages.Indexes.Parser.DifferentCountOfForeignKeyColumns:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.ScriptParser.DifferentCountOfForeignKeyColumns;

				case CommonMessages.Indexes.Parser.IncorrectSyntax:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.ScriptParser.IncorrectSyntax;

				case CommonMessages.Indexes.Parser.IncorrectPropertySyntax:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.ScriptParser.IncorrectPropertySyntax;
				
				case CommonMessages.Indexes.Validation.PropertyOutOfRange:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.Validation.PropertyOutOfRange;
				
				case CommonMessages.Indexes.Validation.UnknownActionForServerVersion:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.Validation.UnknownActionForServerVersion;

				case CommonMessages.Indexes.Validation.UnknownPropertyForServerVersion:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.Validation.UnknownPropertyForServerVersion;

				case CommonMessages.Indexes.Emulator.ObjectDoesNotExists:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.Behaviour.ObjectDoesNotExists;

				case CommonMessages.Indexes.Emulator.ObjectAlreadyExists:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.Behaviour.ObjectAlreadyExists;
				
				case CommonMessages.Indexes.Synchronizer.TableRecreate:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.Synchronizer.TableRecreate;

				case CommonMessages.Indexes.Synchronizer.TableDrop:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.Synchronizer.TableDrop;

				case CommonMessages.Indexes.Synchronizer.ColumnDrop:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.Synchronizer.ColumnDrop;

				case CommonMessages.Indexes.Synchronizer.CannotSynchronize:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.Synchronizer.CannotSynchronize;

				case CommonMessages.Indexes.Synchronizer.StubInsteadEncrypted:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.Synchronizer.StubInsteadEncrypted;

				case CommonMessages.Indexes.Synchronizer.DropEncrypted:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.Synchronizer.DropEncrypted;

				case CommonMessages.Indexes.Synchronizer.RequiredObjectNotExists:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.Synchronizer.RequiredObjectNotExists;

				case CommonMessages.Indexes.Synchronizer.RequiredObjectAlreadyUsed:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.Synchronizer.RequiredObjectAlreadyUsed;

				case CommonMessages.Indexes.Synchronizer.RequiredObjectAlreadyUsedWithUsedBy:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.Synchronizer.RequiredObjectAlreadyUsedWithUsedBy;

				case CommonMessages.Indexes.Synchronizer.CannotSynchronizeFromHigherVersion:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.Synchronizer.CannotSynchronizeFromHigherVersion;

				case CommonMessages.Indexes.Synchronizer.LosingDataNotAllowUpdate:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.Synchronizer.LosingDataNotAllowUpdate;

				case CommonMessages.Indexes.Synchronizer.LosingData:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.Synchronizer.LosingData;

				case CommonMessages.Indexes.ScriptGenerator.RuntimeError:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.ScriptGenerator.RuntimeError;

				case CommonMessages.Indexes.CompatibilityChecker.ObjectNotSupportedForThisServer:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.CompatibilityChecker.ObjectNotSupportedForThisServer;

				case CommonMessages.Indexes.CompatibilityChecker.PropertyNotSupportedForThisServer:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.CompatibilityChecker.PropertyNotSupportedForThisServer;

				case CommonMessages.Indexes.CompatibilityChecker.SourceObjectTypeNotSupportedForThisServer:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.CompatibilityChecker.SourceObjectTypeNotSupportedForThisServer;

				case CommonMessages.Indexes.CompatibilityChecker.ReferenceToNotSupportedObject:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.CompatibilityChecker.ReferenceToNotSupportedObject;

				case CommonMessages.Indexes.CompatibilityChecker.ReferenceToNotSupportedSystemType:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.CompatibilityChecker.ReferenceToNotSupportedSystemType;

				case CommonMessages.Indexes.Compare.BrokenObjectExcludedFromCompare:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.Compare.BrokenObjectExcludedFromCompare;

				case CommonMessages.Indexes.Compare.SmartCompareFailed:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.Compare.SmartCompareFailed;

				case CommonMessages.Indexes.SourcesLoader.BodyNormalizationFailed:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.SourcesLoader.BodyNormalizationFailed;

				case CommonMessages.Indexes.SourcesLoader.BodyReadDependenciesFailed:
					return Quest.Schema.Common.Interfaces.Localization.Localizers.Messaging.Resources.SourcesLoader.BodyReadDependenciesFailed;

				// An index without a case throws ApplicationException, even if it is defined
				// elsewhere, and the exception propagates out of Localize.
				default:
					throw new ApplicationException("Wrong logical branch.");
			}
		}
	}
}
