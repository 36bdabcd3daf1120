using Quest.Shared.Dictionary;

namespace Quest.Schema.Common.Interfaces.OnionMechanism
{
    /// <summary>
    /// Descriptor of an onion (a layer of stored objects); creating it registers it in
    /// <see cref="OnionInfos.Dictionary"/>.
    /// </summary>
    public sealed class OnionInfo : InfoBase<byte, OnionInfo>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OnionInfo"/> class and adds it to
        /// <see cref="OnionInfos.Dictionary"/>.
        /// </summary>
        /// <param name="index">Unique index of the onion.</param>
        /// <param name="name">Name of the onion.</param>
        public OnionInfo(byte index, string name)
            : base(index, OnionInfos.Dictionary, name)
        {
        }
    }
}
