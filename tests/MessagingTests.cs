/*
 * Tests how messages gather typed arguments, how lists and containers collect messages, and how
 * they survive serialization. Required and Dropped build complete messages of two kinds, which the
 * overview assertions count as errors and warnings. LocalizationTests reuses Required and Levels.
 * Container sets up keys 1, 2 and 3, with key 2 as a child of key 1. The container tests trace
 * what each key yields with and without its children, both alone and merged. Values passed through
 * RoundTrip are compared with the originals. The last tests use reflection to check
 * CommonMessages' declared fields against its dictionary and its index constants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Quest.Schema.Common.Interfaces.Messaging;
using Quest.Schema.Common.Interfaces.Scripting;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Shared;
using Quest.Shared.Decorators.Values;
using Xunit;
using static Quest.Schema.Common.Interfaces.Tests.Serialized;

namespace Quest.Schema.Common.Interfaces.Tests
{
	public class MessagingTests
	{
		/// <summary>
		/// Two search levels: dbo, then name. LastLevel is the named one, which is what the
		/// localizer test reads.
		/// </summary>
		internal static SearchLevels<string> Levels(string name)
		{
			return new SearchLevels<string>(1, new SearchLevel<string>("dbo", 0x8001), new SearchLevel<string>(name, 0xC000));
		}

		/// <summary>
		/// Builds a message with both arguments that RequiredObjectNotExists declares, so it passes
		/// CheckArguments and a MessageList accepts it.
		/// </summary>
		internal static Message Required(string name)
		{
			var message = new Message(CommonMessages.Synchronizer.RequiredObjectNotExists);
			message.Add(CommonMsgArguments.Obj, Levels(name));
			message.Add(CommonMsgArguments.RequiredForObj, Levels(name + "_user"));
			return message;
		}

		/// <summary>
		/// TableDrop declares only Obj. Without it, MessageList.Add refuses the message.
		/// </summary>
		static Message Dropped(string name)
		{
			var message = new Message(CommonMessages.Synchronizer.TableDrop);
			message.Add(CommonMsgArguments.Obj, Levels(name));
			return message;
		}

		/// <summary>
		/// Adds the messages in argument order, which the order assertions depend on.
		/// </summary>
		static MessageList List(params Message[] messages)
		{
			var list = new MessageList();
			foreach (var message in messages)
				list.Add(message);
			return list;
		}

		[Fact]
		public void Message_IsCompleteOnceEveryDeclaredArgumentIsAdded()
		{
			var message = new Message(CommonMessages.Synchronizer.RequiredObjectNotExists);
			// CheckArguments stays false until both declared arguments are present; Obj alone is
			// not enough.
			Assert.False(message.CheckArguments());
			message.Add(CommonMsgArguments.Obj, Levels("T"));
			Assert.False(message.CheckArguments());
			message.Add(CommonMsgArguments.RequiredForObj, Levels("V"));
			Assert.True(message.CheckArguments());
			Assert.Equal(Levels("T"), message.Arguments.GetArgument(CommonMsgArguments.Obj).Value);
			Assert.Equal(Levels("V"), message.Arguments.GetArgument(CommonMsgArguments.RequiredForObj).Value);
		}

		[Fact]
		public void Message_RefusesUndeclaredAndRepeatedArguments()
		{
			var message = new Message(CommonMessages.Synchronizer.RequiredObjectNotExists);
			message.Add(CommonMsgArguments.Obj, Levels("T"));
			// UsedByObj is not declared for this message, so Add refuses it.
			Assert.Throws<ArgumentException>(() => message.Add(CommonMsgArguments.UsedByObj, Levels("U")));
			// Adding Obj a second time also throws, and the first value stays.
			Assert.Throws<ArgumentException>(() => message.Add(CommonMsgArguments.Obj, Levels("T2")));
			Assert.Equal(Levels("T"), message.Arguments.GetArgument(CommonMsgArguments.Obj).Value);
			IValue<SearchLevels<string>> missing;
			// For an absent argument, TryGetArgument returns false while GetArgument throws.
			Assert.False(message.Arguments.TryGetArgument(CommonMsgArguments.RequiredForObj, out missing));
			Assert.Throws<KeyNotFoundException>(() => message.Arguments.GetArgument(CommonMsgArguments.RequiredForObj));

			// A message without arguments is complete at once and takes none.
			var plain = new Message(CommonMessages.Synchronizer.CannotSynchronizeFromHigherVersion);
			Assert.True(plain.CheckArguments());
			Assert.Throws<ArgumentException>(() => plain.Add(CommonMsgArguments.Obj, Levels("T")));
		}

		[Fact]
		public void MessageList_RefusesIncompleteMessages_AndMergesFirstListThenSecond()
		{
			var first = List(Dropped("A"), Required("B"));
			// Both null and an incomplete message (TableDrop without Obj) are rejected.
			Assert.Throws<ArgumentNullException>(() => first.Add(null));
			Assert.Throws<ArgumentException>(() => first.Add(new Message(CommonMessages.Synchronizer.TableDrop)));
			Message a = first.First(), b = first.Last(), c = Dropped("C"), d = Dropped("D");

			// Merge returns a new list holding first's messages and then the other list's. first
			// itself stays at two messages.
			IMessageList merged = first.Merge(List(c));
			Assert.Equal(new[] { a, b, c }, merged);
			Assert.Equal(3, merged.Count);
			Assert.Equal(2, first.Count);
			// Merging into a merged list appends to it.
			Assert.Same(merged, merged.Merge(List(d)));
			// d is appended after c on the same instance.
			Assert.Equal(new[] { a, b, c, d }, merged);
			Assert.Equal(4, merged.Count);
		}

		[Fact]
		public void Message_RoundTripsWithItsInfoAndArguments()
		{
			// Covers argument values of several kinds: strings, script points, ints and
			// exceptions. The set also includes a message without arguments and a null entry.
			var syntax = new Message(CommonMessages.Parser.IncorrectSyntax);
			syntax.Add(CommonMsgArguments.ErrorScriptPart, "selec");
			syntax.Add(CommonMsgArguments.ScriptPoint, new ScriptPoint(3, 7));
			var type = new Message(CommonMessages.CompatibilityChecker.SourceObjectTypeNotSupportedForThisServer);
			type.Add(CommonMsgArguments.TypeIndex, 42);
			var error = new Message(CommonMessages.ScriptGenerator.RuntimeError);
			error.Add(CommonMsgArguments.Exception, new InvalidOperationException("boom"));
			var messages = new[] { Required("T"), new Message(CommonMessages.Synchronizer.CannotSynchronizeFromHigherVersion), syntax, type, null, error };

			Message[] read = messages.Select(m => RoundTrip(m)).ToArray();

			// A null message reads back as null.
			Assert.Null(read[4]);
			// Messages 0 to 3 must come back with the same info instance and equal key/value
			// pairs. The exception message at index 5 is checked separately, because a new
			// exception instance is not equal to the original.
			for (int i = 0; i < 4; i++)
			{
				Assert.Same(messages[i].Info, read[i].Info);
				Assert.Equal(messages[i].Select(a => (a.Key, a.Value.Value)), read[i].Select(a => (a.Key, a.Value.Value)));
			}
			// An exception comes back as a plain one keeping the type name and message.
			Exception exception = read[5].Arguments.GetArgument(CommonMsgArguments.Exception).Value;
			// The original type name and the message text are kept in the Data entries
			// ExceptionType and Details.
			Assert.Equal(("boom", typeof(InvalidOperationException).FullName), (exception.Message, exception.Data["ExceptionType"]));
			Assert.Contains("boom", (string)exception.Data["Details"]);

			// A property comes back as the platform's own instance, a range by value.
			var outOfRange = new Message(CommonMessages.Validation.PropertyOutOfRange);
			outOfRange.Add(CommonMsgArguments.Property, ActionsPlatform.Length);
			outOfRange.Add(CommonMsgArguments.Range, new Range(1, 10));
			Message readRange = RoundTrip(outOfRange);
			Assert.Same(ActionsPlatform.Length, readRange.Arguments.GetArgument(CommonMsgArguments.Property).Value);
			Range range = readRange.Arguments.GetArgument(CommonMsgArguments.Range).Value;
			// The range bounds read back as decimals.
			Assert.Equal((1m, 10m), (range.Minimum, range.Maximum));
		}

		[Fact]
		public void MessageListAndRecord_RoundTrip()
		{
			var list = List(Required("T"), Dropped("U"));
			// The list is written through its own Formatter, and message order and infos survive.
			MessageList read = RoundTrip(new MessageList.Formatter(), list);
			Assert.Equal(list.Select(m => m.Info), read.Select(m => m.Info));
			Assert.Equal(Levels("U"), read.Last().Arguments.GetArgument(CommonMsgArguments.Obj).Value);

			// The record's key is itself a SearchLevels value and must round-trip together with
			// the message.
			var record = new MessageRecord<SearchLevels<string>>(Levels("K"), Dropped("U"));
			var readRecord = RoundTrip(record);
			Assert.Equal(Levels("K"), readRecord.Key);
			Assert.Same(CommonMessages.Synchronizer.TableDrop, readRecord.Info);
			Assert.Equal(Levels("U"), readRecord.Arguments.GetArgument(CommonMsgArguments.Obj).Value);
		}

		// Key 1 has key 2 as its child; key 3 stands alone.
		static MessageContainer<int> Container(out Message error1, out Message warning1, out Message error2, out Message warning3)
		{
			var container = new MessageContainer<int>();
			// Key 1 holds an error and then a warning. The assignments inside the call hand the
			// messages out for identity checks.
			container.Add(1, List(error1 = Required("E1"), warning1 = Dropped("W1")));
			container.Add(2, List(error2 = Required("E2")));
			container.Add(3, List(warning3 = Dropped("W3")));
			// Makes key 2 a child of key 1, which the with-children queries follow.
			container.AddChild(1, 2);
			return container;
		}

		static void AssertOverview(SortedList<MessageTypes, int> overview, int errors, int warnings)
		{
			// Every message type except None must appear as a key, even with a zero count. The
			// total check shows that all other types count zero.
			Assert.Equal(Enum.GetValues<MessageTypes>().Where(t => t != MessageTypes.None), overview.Keys);
			Assert.Equal((errors, warnings, errors + warnings), (overview[MessageTypes.Error], overview[MessageTypes.Warning], overview.Values.Sum()));
		}

		[Fact]
		public void MessageContainer_GivesMessagesOfAKeyWithOrWithoutItsChildren()
		{
			Message error1, warning1, error2, warning3;
			var container = Container(out error1, out warning1, out error2, out warning3);

			// Without children, only key 1's own two messages appear. With children, key 2's error
			// follows them.
			Assert.Equal(new[] { error1, warning1 }, container.GetMessages(1, false));
			Assert.Equal(new[] { error1, warning1, error2 }, container.GetMessages(1, true));
			// An unknown key gives an empty result rather than throwing.
			Assert.Empty(container.GetMessages(9, true));
			Assert.True(container.HasMessages(1, MessageTypes.Warning, false));
			// Key 2 has only an error and no children of its own.
			Assert.False(container.HasMessages(2, MessageTypes.Warning, true));
			Assert.False(container.HasMessages(3, MessageTypes.Error, true));

			AssertOverview(container.GetMessagesOverview(), 2, 2);
			// Key 1 with its child counts error1 and error2 against warning1. Without the child,
			// it counts one of each.
			AssertOverview(container.GetMessagesOverview(1, true), 2, 1);
			AssertOverview(container.GetMessagesOverview(1, false), 1, 1);
			// An unknown key still lists every type, each with a zero count.
			AssertOverview(container.GetMessagesOverview(9, true), 0, 0);
		}

		[Fact]
		public void MergedMessageContainer_PutsThePreviousContainerFirst()
		{
			Message error1, warning1, error2, warning3, error4 = Required("E4"), warning5 = Dropped("W5");
			var previous = Container(out error1, out warning1, out error2, out warning3);
			var newer = new MessageContainer<int>();
			newer.Add(1, List(error4));
			newer.Add(5, List(warning5));
			// newer is the first constructor argument, yet its messages come after those of
			// previous.
			var merged = new MergedMessageContainer<int>(newer, previous);

			// Key 1 lists error1 and warning1 from previous, then error4 from newer.
			Assert.Equal(new[] { error1, warning1, error4 }, merged[1]);
			// A second read gives the same three messages.
			Assert.Equal(new[] { error1, warning1, error4 }, merged[1]);
			Assert.Equal(new[] { warning3 }, merged[3]);
			Assert.Equal(new[] { warning5 }, merged[5]);
			// A key found in neither container throws, unlike GetMessages on a single container.
			Assert.Throws<ArgumentOutOfRangeException>(() => merged[9]);
			// Count is taken per key per container. Keys 1, 2 and 3 come from previous, and keys 1
			// and 5 from newer, so key 1 counts twice.
			Assert.Equal(5, merged.Count);
			Assert.Equal(new[] { error1, warning1, error2, warning3, error4, warning5 }, merged.SelectMany(list => list));
			Assert.Equal(new[] { 1, 2, 3, 1, 5 }, merged.KeyValuePairs.Select(pair => pair.Key));
			// The child link from previous still applies, so error2 of key 2 comes before newer's
			// error4.
			Assert.Equal(new[] { error1, warning1, error2, error4 }, merged.GetMessages(1, true));
			Assert.True(merged.HasMessages(5, MessageTypes.Warning, false));
			Assert.False(merged.HasMessages(5, MessageTypes.Error, true));
			// The errors are error1, error2 and error4; the warnings are warning1, warning3 and
			// warning5.
			AssertOverview(merged.GetMessagesOverview(), 3, 3);
			AssertOverview(merged.GetMessagesOverview(1, true), 3, 1);

			// A merged container can itself be the previous one.
			var outer = new MergedMessageContainer<int>(newer, merged);
			// outer puts merged's key 1 messages first and newer's again after them. So error4
			// appears twice, and the totals rise to four each.
			Assert.Equal(new[] { error1, warning1, error4, error4 }, outer[1]);
			AssertOverview(outer.GetMessagesOverview(), 4, 4);
		}

		static IEnumerable<FieldInfo> StaticFields(Type type, Type fieldType)
		{
			// Selects public static fields whose type can be assigned to fieldType, so derived
			// info types count too.
			return type.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => fieldType.IsAssignableFrom(f.FieldType));
		}

		[Fact]
		public void CommonMessages_ResolvesEachDeclaredMessageByPlatformAndIndex()
		{
			// Keys are the nested type name plus the field name, such as Synchronizer.TableDrop.
			// This matches how the index constants are named.
			var declared = typeof(CommonMessages).GetNestedTypes().SelectMany(type => StaticFields(type, typeof(MessageInfo)))
				.ToDictionary(field => field.DeclaringType.Name + "." + field.Name, field => (MessageInfo)field.GetValue(null));
			var dictionary = new ObjectWithMessageInfoContext().GetDictionary(ProviderPlatforms.PlatformIndependent);

			// The dictionary holds exactly as many messages as there are declared fields.
			Assert.Equal(declared.Count, CommonMessages.Dictionary.Count);
			foreach (var message in declared.Values)
			{
				Assert.Same(message, dictionary[message.Index]);
				Assert.Equal(ProviderPlatforms.PlatformIndependent, message.Platform);
				// A message's module must be the one its index encodes.
				Assert.Same(ModuleInfos.Dictionary[CommonMessages.Indexes.GetModuleIndexFromMessageIndex(message.Index)], message.Module);
			}
			// Each index constant belongs to the message of the same name (the emulator declares none).
			foreach (var index in typeof(CommonMessages.Indexes).GetNestedTypes().Where(t => t.Name != "Emulator").SelectMany(t => StaticFields(t, typeof(int))))
				Assert.Equal((index.Name, (int)index.GetValue(null)), (index.Name, declared[index.DeclaringType.Name + "." + index.Name].Index));
			// Only the platform-independent dictionary is available here; asking for MSSQL throws.
			Assert.Throws<ArgumentException>(() => new ObjectWithMessageInfoContext().GetDictionary(ProviderPlatforms.MSSQL));
		}

		[Fact]
		public void GetModuleIndexFromMessageIndex_TakesTheTopByte()
		{
			// 0x09FFFFFF has the top byte 0x09, which must give the SourcesLoader module index.
			// The lower three bytes, all set here, must not change the result.
			Assert.Equal(ModuleInfos.Indexes.SourcesLoader, CommonMessages.Indexes.GetModuleIndexFromMessageIndex(0x09FFFFFF));
		}
	}
}
