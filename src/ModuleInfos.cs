namespace Quest.Schema.Common.Interfaces
{
    using Quest.Shared.Dictionary;

    /// <summary>
    /// Registry of the modules that raise messages; the index of a module is the top byte of the
    /// indexes of its messages (see <see cref="CommonMessages.Indexes"/>).
    /// </summary>
    public static class ModuleInfos
    {
        public abstract class Indexes
        {
            public const byte Parser = 0x01;
            public const byte ScriptGenerator = 0x02;
            public const byte Validation = 0x03;
            public const byte Synchronizer = 0x04;
            public const byte SourcesLoader = 0x09;
            public const byte Compare = 0x0C;
            public const byte CompatibilityChecker = 0x11;
        }

        /// <summary>
        /// Modules by their byte index.
        /// </summary>
        public static readonly InfoDictionaryBase<byte, ModuleInfo> Dictionary;

        public static readonly ModuleInfo Parser;
        public static readonly ModuleInfo ScriptGenerator;
        public static readonly ModuleInfo Validation;
        public static readonly ModuleInfo Synchronizer;
        public static readonly ModuleInfo SourcesLoader;
        public static readonly ModuleInfo Compare;
        public static readonly ModuleInfo CompatibilityChecker;

        static ModuleInfos()
        {
            // Dictionary comes first: each ModuleInfo adds itself to it when created.
            Dictionary = new InfoDictionaryBase<byte, ModuleInfo>("Modules");

            Parser = new ModuleInfo(Indexes.Parser, "Parser");
            ScriptGenerator = new ModuleInfo(Indexes.ScriptGenerator, "ScriptGenerator");
            Validation = new ModuleInfo(Indexes.Validation, "Validation");
            Synchronizer = new ModuleInfo(Indexes.Synchronizer, "Synchronizer");
            SourcesLoader = new ModuleInfo(Indexes.SourcesLoader, "SourcesLoader");
            Compare = new ModuleInfo(Indexes.Compare, "Compare");
            CompatibilityChecker = new ModuleInfo(Indexes.CompatibilityChecker, "CompatibilityChecker");
        }
    }
}
