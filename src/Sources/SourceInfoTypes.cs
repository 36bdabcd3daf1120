namespace Quest.Schema.Common.Interfaces.Sources
{
    /// <summary>
    /// Kind of payload a <see cref="SourceInfo"/> carries; stored as a byte, so keep the values
    /// stable.
    /// </summary>
    public enum SourceInfoTypes : byte
    {
        /// <summary> A live database connection. </summary>
        Connection = 0,
        /// <summary> One or more schema snapshots. </summary>
        Snapshot = 1,
        /// <summary> A data reader over a snapshot package. </summary>
        DataReader = 2,
        /// <summary> A script to load the schema from. </summary>
        Script = 3,
    }
}
