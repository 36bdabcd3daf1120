using System;
using System.IO;

namespace Quest.Schema.Common.Interfaces.Sources
{
    /// <summary>
    /// Interface definition for each source 
    /// </summary>
    [Serializable()]
    public abstract class SourceDataReader
    {
        /// <summary>
        /// Gets a value indicating whether the source is dynamic
        /// i.e. whether the source must be queried several times for the data or not.
        /// </summary>
        public abstract bool IsDynamic { get; }
        /// <summary>
        /// Gets the name of the source.
        /// </summary>
        public abstract string SourceName{get;}
        /// <summary>
        /// Retrieves the data stream.
        /// </summary>
        /// <returns>The <see cref="System.IO.Stream"/> object.</returns>
        public abstract Stream GetData();

        /// <summary>
        /// Gets the name of the friendly.
        /// </summary>
        /// <returns>The string value of the friendly name.</returns>
        public abstract string GetFriendlyName();
    }
}
