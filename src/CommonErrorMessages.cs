/*
 * Defines the descriptors for messages raised by the common schema modules (validation, parsing,
 * script generation, synchronization, compatibility checking, compare and source loading),
 * together with the descriptors for the arguments those messages carry. Each message has a 32-bit
 * index: the top byte is a module number and the low 24 bits are a sequence number within that
 * module. CommonMessages builds its int-keyed dictionary first, then calls each nested class's
 * empty Initialize so that class's static constructor runs and builds its messages through
 * CreateInstance, which receives the shared dictionary and looks up the module from the index.
 * CommonMsgArguments keeps argument descriptors under negative short indexes, each paired with a
 * formatter that writes and reads the argument value. Reading a CommonMsgArguments field from a
 * message constructor runs that class's static constructor first, so every argument descriptor
 * exists before any message uses it.
 */
namespace Quest.Schema.Common.Interfaces
{
    using System;
    using System.IO;
    using Messaging;
    using ObjectProperties;
    using Quest.Shared;
    using Quest.Shared.Dictionary;
    using Quest.Shared.Serialization;
    using Quest.Schema.Common.Interfaces.Scripting;
    using Quest.Schema.Common.Interfaces.Tree.Search;

    /// <summary>
    /// Holds the common message descriptors, grouped by module into nested classes. The index
    /// constants for every module live in the nested Indexes class.
    /// </summary>
    public abstract class CommonMessages
    {
        /// <summary>
        /// Int-keyed dictionary named "Common Messages". CreateInstance passes it to every
        /// MessageInfo, so it must be assigned before any nested message class is initialized.
        /// </summary>
        public static readonly InfoDictionaryBase<int, MessageInfo> Dictionary;

        /// <summary>
        /// Order matters: Dictionary is assigned first, and only then are the nested classes
        /// touched. If it were assigned later, CreateInstance would pass null to the messages built
        /// in the nested static constructors.
        /// </summary>
        static CommonMessages()
        {
            Dictionary = new InfoDictionaryBase<int, MessageInfo>("Common Messages");

            // Each Initialize body is empty. Calling it is what runs that class's static
            // constructor here and now, so every message is built when CommonMessages itself is
            // first used, instead of waiting until one of its fields is first read.
            Validation.Initialize();
            Parser.Initialize();
            // Emulator has index constants but no static constructor and no message fields, so
            // this call builds nothing.
            Emulator.Initialize();
            ScriptGenerator.Initialize();
            Synchronizer.Initialize();
            CompatibilityChecker.Initialize();
            Compare.Initialize();
            SourcesLoader.Initialize();
        }

        /// <summary>
        /// Builds one message descriptor. It uses the shared dictionary, marks the message as
        /// platform independent, and takes the module from the index's top byte. For example,
        /// Synchronizer.TableDrop is 0x04000001; shifting right by 24 gives 4, and that value is
        /// the key used in ModuleInfos.Dictionary. The arguments list may be empty, as it is for
        /// CannotSynchronizeFromHigherVersion.
        /// </summary>
        private static MessageInfo CreateInstance(int index, string name, MessageTypes type, params MessageArgumentInfo[] arguments)
        {
            return new MessageInfo(index, name, Dictionary, type, ModuleInfos.Dictionary[CommonMessages.Indexes.GetModuleIndexFromMessageIndex(index)], ProviderPlatforms.PlatformIndependent, arguments);
        }

        /// <summary>
        /// Index constants per module. Each index is a module number in the top byte ORed with a
        /// sequence number from 1 upwards in the low 24 bits.
        /// </summary>
        public abstract class Indexes
        {
            /// <summary>
            /// Don't need to use message.ModuleIndex (..., because such case we lock module table for every message creation
            /// </summary>
            public static byte GetModuleIndexFromMessageIndex(int messageIndex)
            {
                // Shifts the module byte down and truncates to byte. For 0x11000003 this gives
                // 0x11, which is 17. Because the cast keeps only the low 8 bits, the sign
                // extension from the arithmetic shift does not change the result even when the top
                // bit is set.
                return (byte)(messageIndex >> 24);
            }

            public abstract class Validation
            {
                /// <summary>
                /// Validation is module 3, placed in the top byte. The low 24 bits leave room for
                /// up to 0xFFFFFF messages in a module.
                /// </summary>
                protected const int moduleIndex = 0x03 << 24;
                /// <summary>
                /// OR combines module and sequence: 0x03000000 | 0x000001 = 0x03000001.
                /// </summary>
                public const int PropertyOutOfRange = moduleIndex | 0x000001;
                public const int UnknownActionForServerVersion = moduleIndex | 0x000002;
                public const int UnknownPropertyForServerVersion = moduleIndex | 0x000003;
            }

            public abstract class Parser
            {
                /// <summary>
                /// Parser is module 1. Module numbers are not listed in numeric order across these
                /// classes.
                /// </summary>
                protected const int moduleIndex = 0x01 << 24;

                public const int SyntaxError = moduleIndex | 0x000001;
                public const int DifferentCountOfForeignKeyColumns = moduleIndex | 0x000002;
                public const int IncorrectPropertySyntax = moduleIndex | 0x000003;
                public const int IncorrectSyntax = moduleIndex | 0x000004;
            }

            public abstract class Emulator
            {
                /// <summary>
                /// Emulator is module 6.
                /// </summary>
                protected const int moduleIndex = 0x06 << 24;

                public const int ObjectDoesNotExists = moduleIndex | 0x000001;
                public const int ObjectAlreadyExists = moduleIndex | 0x000002;
            }

            public abstract class Synchronizer
            {
                /// <summary>
                /// Synchronizer is module 4. The sequence numbers here run from 1 to 0x0C, and
                /// their order does not match the order in which the fields are declared.
                /// </summary>
                protected const int moduleIndex = 0x04 << 24;

                public const int TableDrop = moduleIndex | 0x000001;
                public const int TableRecreate = moduleIndex | 0x000002;
                public const int ColumnDrop = moduleIndex | 0x000003;
                public const int RequiredObjectAlreadyUsedWithUsedBy = moduleIndex | 0x000004;
                public const int CannotSynchronize = moduleIndex | 0x000005;
                public const int StubInsteadEncrypted = moduleIndex | 0x000006;
                public const int RequiredObjectNotExists = moduleIndex | 0x000007;
                public const int RequiredObjectAlreadyUsed = moduleIndex | 0x000008;
                public const int DropEncrypted = moduleIndex | 0x000009;
                /// <summary>
                /// 0x0A is sequence number 10 within module 4.
                /// </summary>
                public const int CannotSynchronizeFromHigherVersion = moduleIndex | 0x00000A;
                public const int LosingData = moduleIndex | 0x00000B;
                public const int LosingDataNotAllowUpdate = moduleIndex | 0x00000C;
            }

            public abstract class ScriptGenerator
            {
                /// <summary>
                /// ScriptGenerator is module 2.
                /// </summary>
                protected const int moduleIndex = 0x02 << 24;
                public const int RuntimeError = moduleIndex | 0x000001;
            }

            public abstract class CompatibilityChecker
            {
                /// <summary>
                /// The module number is hexadecimal 0x11, that is 17, not 11.
                /// </summary>
                protected const int moduleIndex = 0x11 << 24;
                public const int ObjectNotSupportedForThisServer = moduleIndex | 0x000001;
                public const int PropertyNotSupportedForThisServer = moduleIndex | 0x000002;
                public const int SourceObjectTypeNotSupportedForThisServer = moduleIndex | 0x000003;
                public const int ReferenceToNotSupportedObject = moduleIndex | 0x000004;
                public const int ReferenceToNotSupportedSystemType = moduleIndex | 0x000005;
            }

            public abstract class Compare
            {
                /// <summary>
                /// Compare is module 0x0C, which is 12.
                /// </summary>
                protected const int moduleIndex = 0x0C << 24;
                public const int BrokenObjectExcludedFromCompare = moduleIndex | 0x000001;
                public const int SmartCompareFailed = moduleIndex | 0x000002;
            }

            public abstract class SourcesLoader
            {
                /// <summary>
                /// SourcesLoader is module 9.
                /// </summary>
                protected const int moduleIndex = 0x09 << 24;
                public const int BodyNormalizationFailed = moduleIndex | 0x000001;
                public const int BodyReadDependenciesFailed = moduleIndex | 0x000002;
            }
        }

        /// <summary>
        /// Validation messages. Each field is assigned once in the static constructor, which runs
        /// when CommonMessages calls Initialize.
        /// </summary>
        public abstract class Validation
        {
            public static readonly MessageInfo PropertyOutOfRange;
            public static readonly MessageInfo UnknownActionForServerVersion;
            public static readonly MessageInfo UnknownPropertyForServerVersion;
            /// <summary>
            /// Empty on purpose: calling it forces the static constructor below to run.
            /// </summary>
            internal static void Initialize() { }

            static Validation()
            {
                // Error carrying two arguments, a property descriptor and a range, in that order.
                PropertyOutOfRange = CreateInstance(Indexes.Validation.PropertyOutOfRange,
                                                        "PropertyOutOfRange",
                                                        MessageTypes.Error,
                                                        CommonMsgArguments.Property,
                                                        CommonMsgArguments.Range);

                // Error with no arguments. This one and the next are built with only an index, a
                // name and a type.
                UnknownActionForServerVersion = CreateInstance(Indexes.Validation.UnknownActionForServerVersion,
                                                        "UnknownActionForServerVersion",
                                                        MessageTypes.Error);

                UnknownPropertyForServerVersion = CreateInstance(Indexes.Validation.UnknownPropertyForServerVersion,
                                                        "UnknownPropertyForServerVersion",
                                                        MessageTypes.Error);
            }
        }

        /// <summary>
        /// Parser messages. Fields may be declared in any order, because all of them are assigned
        /// in the static constructor.
        /// </summary>
        public abstract class Parser
        {
            public static readonly MessageInfo SyntaxError;
            public static readonly MessageInfo DifferentCountOfForeignKeyColumns;
            public static readonly MessageInfo IncorrectSyntax;
            public static readonly MessageInfo IncorrectPropertySyntax;

            internal static void Initialize() { }

            static Parser()
            {
                // Error carrying the error text as a string.
                SyntaxError = CreateInstance(Indexes.Parser.SyntaxError,
                                                        "SyntaxError",
                                                        MessageTypes.Error,
                                                        CommonMsgArguments.ErrorText);

                DifferentCountOfForeignKeyColumns = CreateInstance(Indexes.Parser.DifferentCountOfForeignKeyColumns,
                                                        "DifferentCountOfForeignKeyColumns",
                                                        MessageTypes.Error);

                // Error carrying a property, the failing part of the script as a string, and a
                // ScriptPoint that locates it.
                IncorrectPropertySyntax = CreateInstance(Indexes.Parser.IncorrectPropertySyntax,
                                                        "IncorrectPropertySyntax",
                                                        MessageTypes.Error,
                                                        CommonMsgArguments.Property,
                                                        CommonMsgArguments.ErrorScriptPart, 
                                                        CommonMsgArguments.ScriptPoint);

                // Same as IncorrectPropertySyntax but without the property argument.
                IncorrectSyntax = CreateInstance(Indexes.Parser.IncorrectSyntax,
                                                        "IncorrectSyntax",
                                                        MessageTypes.Error,
                                                        CommonMsgArguments.ErrorScriptPart,
                                                        CommonMsgArguments.ScriptPoint);
            }
        }

        public abstract class Emulator
        {
            internal static void Initialize() { }
        }

        /// <summary>
        /// Script generator messages.
        /// </summary>
        public abstract class ScriptGenerator
        {
            public static readonly MessageInfo RuntimeError;

            internal static void Initialize() { }

            static ScriptGenerator()
            {
                // Error whose single argument is an Exception. That argument uses
                // ExceptionFormatter, so after reading it back it holds the type name and text,
                // not the original exception object.
                RuntimeError = CreateInstance(Indexes.ScriptGenerator.RuntimeError,
                                                        "RuntimeError",
                                                        MessageTypes.Error,
                                                        CommonMsgArguments.Exception);
            }
        }

        /// <summary>
        /// Synchronizer messages. Most are warnings carrying the affected object as SearchLevels of
        /// strings. The RequiredObject messages are errors that also name the object the
        /// requirement belongs to.
        /// </summary>
        public abstract class Synchronizer
        {
            public static readonly MessageInfo TableDrop;
            public static readonly MessageInfo TableRecreate;
            public static readonly MessageInfo ColumnDrop;
            public static readonly MessageInfo LosingData;
            public static readonly MessageInfo LosingDataNotAllowUpdate;
            public static readonly MessageInfo CannotSynchronize;
            public static readonly MessageInfo StubInsteadEncrypted;
            public static readonly MessageInfo DropEncrypted;

            public static readonly MessageInfo RequiredObjectNotExists;
            public static readonly MessageInfo RequiredObjectAlreadyUsed;
            public static readonly MessageInfo RequiredObjectAlreadyUsedWithUsedBy;

            public static readonly MessageInfo CannotSynchronizeFromHigherVersion;

            internal static void Initialize() { }

            static Synchronizer()
            {
                // Warning carrying only the affected object. TableRecreate, ColumnDrop,
                // CannotSynchronize, StubInsteadEncrypted and DropEncrypted below have the same
                // shape.
                TableDrop = CreateInstance(Indexes.Synchronizer.TableDrop,
                                                        "TableDrop",
                                                        MessageTypes.Warning,
                                                        CommonMsgArguments.Obj);

                TableRecreate = CreateInstance(Indexes.Synchronizer.TableRecreate,
                                                        "TableRecreate",
                                                        MessageTypes.Warning,
                                                        CommonMsgArguments.Obj);

                ColumnDrop = CreateInstance(Indexes.Synchronizer.ColumnDrop,
                                                        "ColumnDrop",
                                                        MessageTypes.Warning,
                                                        CommonMsgArguments.Obj);

                CannotSynchronize = CreateInstance(Indexes.Synchronizer.CannotSynchronize,
                                                        "CannotSynchronize",
                                                        MessageTypes.Warning,
                                                        CommonMsgArguments.Obj);

                StubInsteadEncrypted = CreateInstance(Indexes.Synchronizer.StubInsteadEncrypted,
                                                        "StubInsteadEncrypted",
                                                        MessageTypes.Warning,
                                                        CommonMsgArguments.Obj);

                DropEncrypted = CreateInstance(Indexes.Synchronizer.DropEncrypted,
                                                        "DropEncrypted",
                                                        MessageTypes.Warning,
                                                        CommonMsgArguments.Obj);

                // Error with two objects: the missing object first, then the object that requires
                // it.
                RequiredObjectNotExists = CreateInstance(Indexes.Synchronizer.RequiredObjectNotExists,
                                                        "RequiredObjectNotExists",
                                                        MessageTypes.Error,
                                                        CommonMsgArguments.Obj,
                                                        CommonMsgArguments.RequiredForObj);

                RequiredObjectAlreadyUsed = CreateInstance(Indexes.Synchronizer.RequiredObjectAlreadyUsed,
                                                        "RequiredObjectAlreadyUsed",
                                                        MessageTypes.Error,
                                                        CommonMsgArguments.Obj,
                                                        CommonMsgArguments.RequiredForObj);

                // Error with three objects, in this order: the object, the object that uses it,
                // and the object it is required for.
                RequiredObjectAlreadyUsedWithUsedBy = CreateInstance(Indexes.Synchronizer.RequiredObjectAlreadyUsedWithUsedBy,
                                                        "RequiredObjectAlreadyUsedWithUsedBy",
                                                        MessageTypes.Error,
                                                        CommonMsgArguments.Obj,
                                                        CommonMsgArguments.UsedByObj,
                                                        CommonMsgArguments.RequiredForObj);

                // Warning with no arguments.
                CannotSynchronizeFromHigherVersion = CreateInstance(Indexes.Synchronizer.CannotSynchronizeFromHigherVersion,
                                                        "CannotSynchronizeFromHigherVersion",
                                                        MessageTypes.Warning);

                // The name passed here is "LosingColumnData", which differs from both the field
                // name and the index constant name.
                LosingData = CreateInstance(Indexes.Synchronizer.LosingData,
                                                        "LosingColumnData",
                                                        MessageTypes.Warning,
                                                        CommonMsgArguments.Obj);

                LosingDataNotAllowUpdate = CreateInstance(Indexes.Synchronizer.LosingDataNotAllowUpdate,
                                                        "LosingDataNotAllowUpdate",
                                                        MessageTypes.Warning,
                                                        CommonMsgArguments.Obj);
            }
        }

        /// <summary>
        /// Compatibility checker messages. Most are errors; only PropertyNotSupportedForThisServer
        /// is a warning.
        /// </summary>
        public abstract class CompatibilityChecker
        {
            public static readonly MessageInfo SourceObjectTypeNotSupportedForThisServer;
            public static readonly MessageInfo ObjectNotSupportedForThisServer;
            public static readonly MessageInfo PropertyNotSupportedForThisServer;
            public static readonly MessageInfo ReferenceToNotSupportedObject;
            public static readonly MessageInfo ReferenceToNotSupportedSystemType;

            internal static void Initialize() { }

            static CompatibilityChecker()
            {
                ObjectNotSupportedForThisServer = CreateInstance(Indexes.CompatibilityChecker.ObjectNotSupportedForThisServer,
                                                                  "ObjectNotSupportedForThisServer",
                                                                  MessageTypes.Error);

                PropertyNotSupportedForThisServer = CreateInstance(Indexes.CompatibilityChecker.PropertyNotSupportedForThisServer,
                                                                    "PropertyNotSupportedForThisServer",
                                                                    MessageTypes.Warning,
                                                                    CommonMsgArguments.Property);

                // The argument is an int type index, not an object path.
                SourceObjectTypeNotSupportedForThisServer = CreateInstance(Indexes.CompatibilityChecker.SourceObjectTypeNotSupportedForThisServer,
                                                                    "SourceObjectTypeNotSupportedForThisServer",
                                                                    MessageTypes.Error,
                                                                    CommonMsgArguments.TypeIndex);

                // Carries the referring object and the property through which it refers.
                ReferenceToNotSupportedObject = CreateInstance(Indexes.CompatibilityChecker.ReferenceToNotSupportedObject,
                                                                    "ReferenceToNotSupportedObject",
                                                                    MessageTypes.Error,
                                                                    CommonMsgArguments.Obj,
                                                                    CommonMsgArguments.Property);

                // Like ReferenceToNotSupportedObject, but the first argument is a plain name
                // string instead of SearchLevels.
                ReferenceToNotSupportedSystemType = CreateInstance(Indexes.CompatibilityChecker.ReferenceToNotSupportedSystemType,
                                                                    "ReferenceToNotSupportedSystemType",
                                                                    MessageTypes.Error,
                                                                    CommonMsgArguments.ObjName,
                                                                    CommonMsgArguments.Property);
            }
        }

        /// <summary>
        /// Compare messages: a warning for an object left out of the comparison, and an error for a
        /// failed comparison.
        /// </summary>
        public class Compare
        {
            public static readonly MessageInfo BrokenObjectExcludedFromCompare;
            public static readonly MessageInfo SmartCompareFailed;

            internal static void Initialize() { }

            static Compare()
            {
                BrokenObjectExcludedFromCompare = CreateInstance(Indexes.Compare.BrokenObjectExcludedFromCompare,
                                                        "BrokenObjectExcludedFromCompare",
                                                        MessageTypes.Warning,
                                                        CommonMsgArguments.Obj);

                SmartCompareFailed = CreateInstance(Indexes.Compare.SmartCompareFailed,
                                                        "SmartCompareFailed",
                                                        MessageTypes.Error,
                                                        CommonMsgArguments.Obj);
            }
        }

        /// <summary>
        /// Source loader messages. Both are errors carrying the affected object.
        /// </summary>
        public class SourcesLoader
        {
            public static readonly MessageInfo BodyNormalizationFailed;
            public static readonly MessageInfo BodyReadDependenciesFailed;

            internal static void Initialize() { }

            static SourcesLoader()
            {
                BodyNormalizationFailed = CreateInstance(Indexes.SourcesLoader.BodyNormalizationFailed,
                                                        "BodyNormalizationFailed",
                                                        MessageTypes.Error,
                                                        CommonMsgArguments.Obj);

                BodyReadDependenciesFailed = CreateInstance(Indexes.SourcesLoader.BodyReadDependenciesFailed,
                                                        "BodyReadDependenciesFailed",
                                                        MessageTypes.Error,
                                                        CommonMsgArguments.Obj);
            }
        }
    }

    /// <summary>
    /// Argument descriptors shared by the common messages. Each descriptor pairs a negative short
    /// index and a name with a formatter for its value type.
    /// </summary>
    public abstract class CommonMsgArguments
    {
        /// <summary>
        /// Argument indexes are negative shorts, which keeps them distinct within the "Message
        /// Arguments" dictionary. Each field below is created with the constant of the same name.
        /// </summary>
        public abstract class Indexes
        {
            public const short Property = -1;
            public const short Range = -2;
            public const short ErrorText = -3;
            public const short Obj = -4;

            public const short Exception = -6;
            public const short ReplaceObj = -7; 
            public const short Number = -8;
            public const short TypeIndex = -9;
            public const short ObjName = -10;
            public const short ErrorScriptPart = -11;
            public const short ScriptPoint = -12;
            public const short Id = -13;
            public const short RequiredForObj = -14;
            public const short UsedByObj = -15;
        }

        #region Indexes in Dictionary

        /// <summary>
        /// Short-keyed dictionary passed to every argument descriptor. The static constructor
        /// assigns it before creating any descriptor.
        /// </summary>
        public static readonly InfoDictionaryBase<short, MessageArgumentInfo> Dictionary;

        public static readonly MessageArgumentInfo<PropertyInfo> Property;
        public static readonly MessageArgumentInfo<Range> Range;
        public static readonly MessageArgumentInfo<string> ErrorText;
        /// <summary>
        /// Obj, ReplaceObj, RequiredForObj and UsedByObj all hold object paths as SearchLevels of
        /// strings.
        /// </summary>
        public static readonly MessageArgumentInfo<SearchLevels<string>> Obj;

        public static readonly MessageArgumentInfo<Exception> Exception;
        public static readonly MessageArgumentInfo<SearchLevels<string>> ReplaceObj;
        public static readonly MessageArgumentInfo<int> Number;
        public static readonly MessageArgumentInfo<int> TypeIndex;
        public static readonly MessageArgumentInfo<string> ObjName;
        public static readonly MessageArgumentInfo<string> ErrorScriptPart;
        public static readonly MessageArgumentInfo<ScriptPoint> ScriptPoint;
        public static readonly MessageArgumentInfo<int> Id;
        public static readonly MessageArgumentInfo<SearchLevels<string>> RequiredForObj;
        public static readonly MessageArgumentInfo<SearchLevels<string>> UsedByObj;
        #endregion

        #region CustomFormatters
        /// <summary>
        /// Writes an exception as a presence flag followed by three strings, and reads it back into
        /// a plain Exception.
        /// </summary>
        sealed private class ExceptionFormatter : Formatter<Exception>
        {
            public override void SerializeTo(Exception value, BinaryWriter writer)
            {
                // The flag comes first so the reader knows whether any strings follow. A null
                // exception is written as a single false value and nothing else.
                writer.Write(value != null);
                if (value == null)
                    return;

                // BinaryWriter.Write(string) throws on null, so a null FullName or Message is
                // replaced by an empty string. Each string is written with a length prefix.
                writer.Write(value.GetType().FullName ?? string.Empty);
                writer.Write(value.Message ?? string.Empty);
                // The full ToString text, which usually includes the type, message and stack
                // trace, is written as the third string.
                writer.Write(value.ToString());
            }

            public override Exception DeserializeFrom(BinaryReader reader)
            {
                // A false flag means null was written, so nothing more is read.
                if (!reader.ReadBoolean())
                    return null;

                // The strings must be read in the same order they were written: type name,
                // message, details.
                string typeName = reader.ReadString();
                string message = reader.ReadString();
                string details = reader.ReadString();

                // The original exception type is not recreated, and the result has no stack trace
                // of its own. The type name and the full text survive only in Data, under the keys
                // "ExceptionType" and "Details".
                Exception result = new Exception(message);
                result.Data["ExceptionType"] = typeName;
                result.Data["Details"] = details;
                return result;
            }
        }
        #endregion

        #region CreateInstances

        #region CreateInstance<TValue>(short index, string name)
        /// <summary>
        /// Uses the formatter that Formatters.GetFormatter returns for TValue, and registers the
        /// descriptor against the shared Dictionary.
        /// </summary>
        private static MessageArgumentInfo<TValue> CreateInstance<TValue>(short index, string name)
        {
            return new MessageArgumentInfo<TValue>(index, name, Dictionary, Formatters.GetFormatter<TValue>());
        }
        #endregion

        #region CreateInstance<TValue>(short index, string name, Formatter<TValue> formatter)
        /// <summary>
        /// Overload for value types that need a formatter supplied by the caller. Here that is only
        /// Exception.
        /// </summary>
        private static MessageArgumentInfo<TValue> CreateInstance<TValue>(short index, string name, Formatter<TValue> formatter)
        {
            return new MessageArgumentInfo<TValue>(index, name, Dictionary, formatter);
        }
        #endregion

        #endregion

        /// <summary>
        /// Dictionary must be assigned before the first CreateInstance call, because every
        /// descriptor receives it. Creation order otherwise does not follow index order: for
        /// example, RequiredForObj (-14) is created before Exception (-6).
        /// </summary>
        static CommonMsgArguments()
        {
            Dictionary = new InfoDictionaryBase<short, MessageArgumentInfo>("Message Arguments");
            
            Property  = CreateInstance<PropertyInfo>(Indexes.Property, "Property");
            Range     = CreateInstance<Range>(Indexes.Range, "Range");
            ErrorText = CreateInstance<string>(Indexes.ErrorText, "ErrorText");
            Obj       = CreateInstance<SearchLevels<string>>(Indexes.Obj,   "Obj");
            RequiredForObj = CreateInstance<SearchLevels<string>>(Indexes.RequiredForObj, "RequiredForObj");
            UsedByObj = CreateInstance<SearchLevels<string>>(Indexes.UsedByObj, "UsedByObj");

            // Exception gets ExceptionFormatter instead of the generic lookup, so an exception
            // argument is written as its type name, message and text.
            Exception = CreateInstance<Exception>(Indexes.Exception, "Exception", new ExceptionFormatter());
            ReplaceObj = CreateInstance<SearchLevels<string>>(Indexes.ReplaceObj, "ReplaceObj");
            Number = CreateInstance<int>(Indexes.Number, "Number");
            TypeIndex = CreateInstance<int>(Indexes.TypeIndex, "TypeIndex");
            ObjName = CreateInstance<string>(Indexes.ObjName, "ObjName");
            ErrorScriptPart = CreateInstance<string>(Indexes.ErrorScriptPart, "ErrorScriptPart");
            ScriptPoint = CreateInstance<ScriptPoint>(Indexes.ScriptPoint, "ScriptPoint");
            Id = CreateInstance<int>(Indexes.Id, "Id");
        }
    }
}
