using Quest.Shared.Dictionary;

namespace Quest.Schema.Common.Interfaces.OnionMechanism
{
    /// <summary>
    /// Registry of the onions; each <see cref="OnionInfo"/> adds itself when created.
    /// </summary>
    public static class OnionInfos
    {
        /// <summary>
        /// Onions by their byte index.
        /// </summary>
        public static readonly InfoDictionaryBase<byte, OnionInfo> Dictionary = new InfoDictionaryBase<byte, OnionInfo>("Onions");
    }
}
