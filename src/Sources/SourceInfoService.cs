using System.IO;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Options;
using Quest.Shared;

namespace Quest.Schema.Common.Interfaces.Sources
{
    /// <summary>
    /// Platform part of <see cref="SourceInfo"/>: a platform module registers one through
    /// <see cref="GlobalServices"/> for its platform.
    /// </summary>
    public abstract class SourceInfoService : GlobalService
    {
        /// <summary>
        /// Writes what is needed to open the connection again.
        /// </summary>
        public abstract void Serialize(IScriptRunner conn, BinaryWriter writer);

        /// <summary>
        /// Reads a connection written by <see cref="Serialize"/>.
        /// </summary>
        public abstract IScriptRunner DeserializeConn(BinaryReader reader);

        /// <summary>
        /// Name for a source of the given type made from the options (snapshot header or script
        /// load options).
        /// </summary>
        public abstract string GetFriendlyNameFromOptions(SourceInfoTypes type, OptionsStorage options);
    }
}
