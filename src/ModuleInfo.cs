namespace Quest.Schema.Common.Interfaces
{
    using Quest.Shared.Dictionary;

    /// <summary>
    /// Descriptor of a module that raises messages; creating it registers it in
    /// <see cref="ModuleInfos.Dictionary"/>.
    /// </summary>
    public sealed class ModuleInfo : InfoBase<byte, ModuleInfo>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleInfo"/> class and adds it to
        /// <see cref="ModuleInfos.Dictionary"/>.
        /// </summary>
        /// <param name="index">Unique index of the module: the top byte of its message indexes.</param>
        /// <param name="name">Name of the module.</param>
        public ModuleInfo(byte index, string name)
            : base(index, ModuleInfos.Dictionary, name)
        {
        }
    }
}
