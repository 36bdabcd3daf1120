/*
 * SourceInfo describes one schema source of four kinds: a live connection, one or more snapshots,
 * a script with snapshot options, or a data reader. Its platform, friendly name, options and
 * optional slot number travel with it. Static factories all go through the private constructor,
 * which checks the inputs the chosen kind needs and derives a friendly name when none is given.
 * The nested Formatter writes the shared metadata first and then only the payload of the chosen
 * kind, and reads it back in the same order. Platform-specific work is fetched from GlobalServices
 * by platform: connection serialization, default names, snapshot creation and divisors.
 */
using System;
using System.Diagnostics;
using System.IO;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Options;
using Quest.Schema.Common.Interfaces.Scripting;
using Quest.Schema.Common.Interfaces.Shared;
using Quest.Schema.Common.Interfaces.Snapshot;
using Quest.Shared;
using Quest.Shared.Data;
using Quest.Shared.Serialization;

namespace Quest.Schema.Common.Interfaces.Sources
{
    /// <summary>
    /// class for work with schema sources: connection and snapshot
    /// </summary>
    [Serializable]
    [SerializableFormatter(typeof(Formatter))]
    [DebuggerDisplay("Name:{FriendlyName} Type:{Type}")]
    public sealed class SourceInfo
    {
        #region Serialize support

        /// <summary>
        /// Write and read order must match field by field: platform, type, slot number, friendly
        /// name, options, then the payload of the one kind selected by type. Any change here needs
        /// a new compatibility version and a matching branch in ProtectedDeserializeFrom.
        /// </summary>
        public sealed class Formatter : CompatibilityClassFormatter<SourceInfo>
        {
            private readonly Formatter<int?> m_slotNumberFormatter = Formatters.GetFormatter<int?>();

            private readonly Formatter<ProviderPlatforms> m_platformFormatter = Formatters.GetFormatter<ProviderPlatforms>();
            private readonly Formatter<SourceInfoTypes> m_typeFormatter = Formatters.GetFormatter<SourceInfoTypes>();
            private readonly Formatter<ScriptTextStorage> m_scriptFormatter = Formatters.GetFormatter<ScriptTextStorage>();
            private readonly Formatter<FileDataReader> m_fileReaderFormatter = Formatters.GetFormatter<FileDataReader>();
            private readonly Formatter<SchemaSnapshot> m_snapshotFormatter = Formatters.GetFormatter<SchemaSnapshot>();
            private readonly Formatter<SchemaSnapshot[]> m_snapshotsFormatter = Formatters.GetFormatter<SchemaSnapshot[]>();
            private readonly Formatter<OptionsStorage> m_optionsFormatter = Formatters.GetFormatter<OptionsStorage>();
            private readonly Formatter<FriendlyName> m_fnameFormatter = Formatters.GetFormatter<FriendlyName>();

            /// <summary>
            /// Only the payload of the current kind is written, so the reader must learn the type
            /// before the payload. That is why type always comes second, right after platform.
            /// </summary>
            protected override void ProtectedSerializeTo(SourceInfo value, BinaryWriter writer)
            {
                m_platformFormatter.SerializeTo(value.Platform, writer);
                m_typeFormatter.SerializeTo(value.Type, writer);
                m_slotNumberFormatter.SerializeTo(value.SlotNumber, writer);
                m_fnameFormatter.SerializeTo(value.FriendlyName, writer);
                m_optionsFormatter.SerializeTo(value.Options, writer);

                // The connection payload is written by the platform's SourceInfoService rather
                // than a formatter here. DeserializeConn on the same service must read exactly
                // what Serialize writes.
                var sourceInfoSvc = GlobalServices.Get<SourceInfoService>(value.m_platform);

                switch (value.m_type)
                {
                    case SourceInfoTypes.Connection:
                        sourceInfoSvc.Serialize(value.Conn, writer);
                        break;
                    case SourceInfoTypes.Snapshot:
                        m_snapshotsFormatter.SerializeTo(value.Snapshots, writer);
                        break;
                    case SourceInfoTypes.DataReader:
                        // Convert returns a FileDataReader unchanged. Any other reader has its
                        // data copied into a temporary file and wrapped in a new FileDataReader,
                        // so the written form always holds the length and raw bytes of the data. A
                        // reader of another kind therefore comes back as a FileDataReader after a
                        // round trip.
                        m_fileReaderFormatter.SerializeTo(FileDataReader.Convert(value.DataReader), writer);
                        break;
                    case SourceInfoTypes.Script:
                        m_scriptFormatter.SerializeTo(value.Script, writer);
                        break;
                    default:
                        // Reached only for a type value outside the four kinds; nothing is written
                        // for the payload in that case.
                        throw new ApplicationException("Wrong logical branch.");
                }
            }

            protected override SourceInfo ProtectedDeserializeFrom(short compatibility, BinaryReader reader)
            {
                //Metadata
                var platform = m_platformFormatter.DeserializeFrom(reader);
                var type = m_typeFormatter.DeserializeFrom(reader);
                int? slotNumber = null;
                FriendlyName fname = null; 
                // Versions 1 and 2 store neither slot number nor friendly name. For them
                // slotNumber stays null, and fname stays null so that the constructor derives a
                // name from the payload.
                if (compatibility >= 3)
                {
                    slotNumber = m_slotNumberFormatter.DeserializeFrom(reader);
                    fname = m_fnameFormatter.DeserializeFrom(reader);
                }
                // Options come right after the metadata in every version, so the read order holds
                // across all layouts.
                var options = m_optionsFormatter.DeserializeFrom(reader);
                
                //Source
                IScriptRunner conn = null;
                SchemaSnapshot[] snapshots = null;
                ScriptTextStorage script = null;
                SourceDataReader dataReader = null;

                var sourceInfoSvc = GlobalServices.Get<SourceInfoService>(platform);
                switch (type)
                {
                    case SourceInfoTypes.Connection:
                        conn = sourceInfoSvc.DeserializeConn(reader);
                        break;
                    case SourceInfoTypes.Snapshot:
                        // Version 1 stored a single snapshot instead of an array, so it is wrapped
                        // in a one-element array; later versions read the array directly.
                        if (compatibility == 1)
                            snapshots = new[] { m_snapshotFormatter.DeserializeFrom(reader) };
                        else
                            snapshots = m_snapshotsFormatter.DeserializeFrom(reader);
                        break;
                    case SourceInfoTypes.DataReader:
                        // The file formatter copies the embedded bytes into a new temporary file.
                        // The resulting reader holds that file open with delete-on-close, so it
                        // does not point back at the source's original path.
                        dataReader = m_fileReaderFormatter.DeserializeFrom(reader);
                        break;
                    case SourceInfoTypes.Script:
                        script = m_scriptFormatter.DeserializeFrom(reader);
                        break;
                    default:
                        throw new ApplicationException("Wrong logical branch.");
                }

                // The slot number is assigned directly because the constructor does not take it.
                // This also skips the once-only check in SetSlotNumber, and a null from older
                // versions simply leaves it unset.
                var result = new SourceInfo(platform, fname, type, conn, snapshots, script, options, dataReader);
                result.m_slotNumber = slotNumber;
                return result;
            }

            protected override short GetCompatibilityVersion(SourceInfo value)
            {
                // Version 3 placed slot number and friendly name right after type;
                // ProtectedDeserializeFrom reads those two fields only when the stored version is
                // 3 or more.
                return 3; //Изменилась структура объекта для совместимости в коллекциях, понадобилась новая версия.
            }
        }
        #endregion

        #region Create routines
        /// <summary>
        ///     Create source info with data reader support
        /// </summary>
        /// <param name="platform">platform</param>
        /// <param name="friendlyName">The friendly name.</param>
        /// <param name="reader">data reader</param>
        /// <returns>source info instance</returns>
        public static SourceInfo CreateSourceForReader(
            ProviderPlatforms platform,
            FriendlyName friendlyName, SourceDataReader reader)
        {
            // Options are passed as null, so the source gets only the default LoadExtra snapshot
            // group. A null friendlyName is allowed here, and the name is then taken from
            // reader.GetFriendlyName().
            return new SourceInfo(platform, friendlyName, SourceInfoTypes.DataReader, null, null, null, null, reader);
        }
        /// <summary>
        ///     Create source info for data file
        /// </summary>
        /// <param name="platform">platform</param>
        /// <param name="friendlyName">The friendly name.</param>
        /// <param name="filePath">path to data file</param>
        /// <returns>
        /// source info instance
        /// </returns>
        public static SourceInfo CreateSourceForFileReader(
            ProviderPlatforms platform,
            FriendlyName friendlyName, string filePath)
        {
            // friendlyName must not be null here, because its Name is read to label the
            // FileDataReader. That reader opens the caller's file path directly without a holder
            // stream, so the file is not deleted when the reader is done.
            return new SourceInfo(platform, friendlyName, SourceInfoTypes.DataReader, null, null, null, null, new FileDataReader(friendlyName.Name, filePath));
        }
        /// <summary>
        /// Creates the source for snapshot.
        /// </summary>
        /// <param name="friendlyName">The friendly name.</param>
        /// <param name="snapshots">The snapshots.</param>
        /// <returns></returns>
        public static SourceInfo CreateSourceForSnapshot(FriendlyName friendlyName, params SchemaSnapshot[] snapshots)
        {
            // The array must also have at least one element, since the platform is taken from the
            // first snapshot; an empty array fails on the index before reaching the constructor's
            // own length check.
            if (snapshots == null)
                throw new ArgumentNullException("snapshots");

            return new SourceInfo(snapshots[0].Platform.Platform, friendlyName, SourceInfoTypes.Snapshot, null, snapshots, null, null, null);
        }

        /// <summary>
        /// Creates the source for snapshot.
        /// </summary>
        /// <param name="platform">the platform</param>
        /// <param name="friendlyName">The friendly name.</param>
        /// <param name="filePath">The file path.</param>
        /// <returns></returns>
        public static SourceInfo CreateSourceForSnapshot(ProviderPlatforms platform, FriendlyName friendlyName, string filePath)
        {
            // The platform's snapshot manager builds the snapshot from the file; the result goes
            // through the array overload, so its platform comes from the snapshot itself.
            var snapshotService = GlobalServices.Get<SnapshotService>(platform);
            var snapshot = snapshotService.Manager.Create(filePath);
            return CreateSourceForSnapshot(friendlyName, snapshot);
        }
        
        /// <summary>
        /// Creates the source for conn.
        /// </summary>
        /// <param name="friendlyName">The friendly name.</param>
        /// <param name="conn">The conn.</param>
        /// <returns></returns>
        public static SourceInfo CreateSourceForConn(FriendlyName friendlyName, IScriptRunner conn)
        {
            // conn must not be null, because its Platform is read before the constructor can check
            // it; the platform of the source always follows the connection.
            return new SourceInfo(conn.Platform, friendlyName, SourceInfoTypes.Connection, conn, null, null, null, null);
        }
        /// <summary>
        ///     Create source for loading script
        /// </summary>
        /// <param name="friendlyName">nam eof source</param>
        /// <param name="script">script to load</param>
        /// <param name="defaultSnapshotOptions">options to use for script load and snapshot making</param>
        /// <returns></returns>
        public static SourceInfo CreateSourceForLoadFromScript(FriendlyName friendlyName, string script, OptionsStorage defaultSnapshotOptions)
        {
            return CreateSourceForLoadFromScript(friendlyName, ScriptTextStorage.Create(script), defaultSnapshotOptions);
        }
        /// <summary>
        ///     Create source for loading script
        /// </summary>
        /// <param name="friendlyName">nam eof source</param>
        /// <param name="script">script to load</param>
        /// <param name="defaultSnapshotOptions">options to use for script load and snapshot making</param>
        /// <returns></returns>
        public static SourceInfo CreateSourceForLoadFromScript(FriendlyName friendlyName, ScriptTextStorage script, OptionsStorage defaultSnapshotOptions)
        {
            if (script == null)
                throw new ArgumentNullException("script");
            if (defaultSnapshotOptions == null)
                throw new ArgumentNullException("defaultSnapshotOptions");

            // The options must already carry the snapshot option group, and the constructor
            // repeats this check. The platform of the source is taken from these options.
            if(!defaultSnapshotOptions.Contains(OptionGroups.Snapshot.DefaultInstance))
                throw new ArgumentException("Wrong option group", "defaultSnapshotOptions");

            return new SourceInfo(defaultSnapshotOptions.Platform, friendlyName, SourceInfoTypes.Script, null, null, script, defaultSnapshotOptions, null);
        }

        /// <summary>
        /// The copy is rebuilt through the factories and shares the same connection, snapshots,
        /// script and reader objects. Slot number is not carried over, and StorageIndex starts
        /// again at -1. Only the Script kind passes options on; the other kinds fall back to the
        /// default LoadExtra group.
        /// </summary>
        public static SourceInfo CreateSourceClone(SourceInfo source)
        {
            switch (source.Type)
            {
                case SourceInfoTypes.Connection:
                    return SourceInfo.CreateSourceForConn(source.FriendlyName, source.Conn);
                case SourceInfoTypes.Script:
                    return SourceInfo.CreateSourceForLoadFromScript(source.FriendlyName, source.Script, source.Options);
                case SourceInfoTypes.Snapshot:
                    return SourceInfo.CreateSourceForSnapshot(source.FriendlyName, source.Snapshots);
                case SourceInfoTypes.DataReader:
                    return SourceInfo.CreateSourceForReader(source.m_platform , source.FriendlyName, source.DataReader);
                default:
                    throw new Exception("Unknown source type");
            }
        }
        #endregion

        #region Fields
        /// <summary>
        /// The switch first makes sure the chosen kind has its payload. Connection needs conn;
        /// Script needs script plus options with the snapshot group; Snapshot needs a non-empty
        /// array; DataReader needs reader. Any other type throws before any field is set.
        /// </summary>
        private SourceInfo(ProviderPlatforms platform, FriendlyName friendlyName, SourceInfoTypes type, IScriptRunner conn, SchemaSnapshot[] snapshots, ScriptTextStorage script, OptionsStorage options, SourceDataReader reader)
        {
            switch (type)
            {
                case SourceInfoTypes.Connection:
                if (conn == null)
                    throw new Exception("Incorrect source create parameters");
                break;
                case SourceInfoTypes.Script:
                if (script == null || options == null)
                    throw new Exception("Incorrect source create parameters");
                if (!options.Contains(OptionGroups.Snapshot.DefaultInstance))
                    throw new Exception("Incorrect source create parameters");
                break;
                case SourceInfoTypes.Snapshot:
                if (snapshots == null || snapshots.Length == 0)
                    throw new Exception("Incorrect source create parameters");
                break;
                case SourceInfoTypes.DataReader:
                if (reader == null)
                    throw new Exception("Incorrect source create parameters");
                break;
                default:
                throw new Exception("Incorrect source create parameters");
            }

            // -1 marks a source that has not yet been given a storage position.
            StorageIndex = new StorageIndex(-1);
            m_platform = platform;
            m_friendlyName = friendlyName;
            m_type = type;
            m_conn = conn;
            m_snapshots = snapshots;
            // m_options is always a new storage seeded with the platform's LoadExtra group, with
            // the caller's options applied over it. So the caller's instance is never held, and
            // the Options property is never null.
            m_options = new OptionsStorage(platform, new[] { OptionGroups.Snapshot.LoadExtra });
            if (options != null)
                m_options.Apply(options);
            m_script = script;
            m_reader = reader;

            // Without a friendly name, one is derived from the payload. For Connection and
            // DataReader it comes from the object's own name; for Snapshot and Script it comes
            // from the platform's SourceInfoService, from snapshot metadata or the raw options.
            if (friendlyName == null)
            {
                switch (type)
                {
                    case SourceInfoTypes.Connection:
                        m_friendlyName = new FriendlyName(conn.FriendlyName, null);
                        break;
                    case SourceInfoTypes.Snapshot:
                        m_friendlyName = new FriendlyName(
                            GlobalServices.Get<SourceInfoService>(m_platform).GetFriendlyNameFromOptions(type, m_snapshots[0].Metadata), null);
                        break;
                    case SourceInfoTypes.Script:
                        m_friendlyName = new FriendlyName(
                            GlobalServices.Get<SourceInfoService>(m_platform).GetFriendlyNameFromOptions(type, options), null);
                        break;
                    case SourceInfoTypes.DataReader:
                        m_friendlyName = new FriendlyName(reader.GetFriendlyName(), null);
                        break;
                    default:
                        throw new ArgumentException("Unknown sourceInfo type!", "type");
                }
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private readonly ProviderPlatforms m_platform;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private readonly SourceInfoTypes m_type;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private int? m_slotNumber;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private readonly FriendlyName m_friendlyName;
        private readonly IScriptRunner m_conn;
        private readonly SchemaSnapshot[] m_snapshots;
        private readonly ScriptTextStorage m_script;
        private readonly OptionsStorage m_options;
        private readonly SourceDataReader m_reader;
        #endregion

        #region Properties

        public ProviderPlatforms Platform
        {
            get { return this.m_platform; }
        }
        public SourceInfoTypes Type
        {
            [DebuggerStepThrough]
            get { return m_type; }
        }
        
        /// <summary>
        /// True only after SetSlotNumber or deserialization of a version 3 record that carried a
        /// value.
        /// </summary>
        public bool HasSlotNumber
        {
            [DebuggerStepThrough]
            get { return SlotNumber != null; }
        }

        public int? SlotNumber
        {
            [DebuggerStepThrough]
            get { return m_slotNumber; }
        }
        /// <summary>
        /// Settable by callers; starts at -1 in every constructed instance and is not written by
        /// the Formatter.
        /// </summary>
        public StorageIndex StorageIndex { get; set; }
        public IScriptRunner Conn
        {
            [DebuggerStepThrough]
            get { return m_conn; }
        }
        public SchemaSnapshot[] Snapshots
        {
            [DebuggerStepThrough]
            get { return m_snapshots; }
        }
        public ScriptTextStorage Script
        {
            [DebuggerStepThrough]
            get { return m_script; }
        }

        public FriendlyName FriendlyName
        {
            [DebuggerStepThrough]
            get { return m_friendlyName; }
        }
        /// <summary>
        /// Gets the data reader.
        /// </summary>
        /// <value>The data reader.</value>
        public SourceDataReader DataReader
        {
            [DebuggerStepThrough]
            get { return m_reader; }
        }
        public OptionsStorage Options
        {
            [DebuggerStepThrough]
            get { return m_options; }
        }
        
        /// <summary>
        /// Gets the divisor.
        /// </summary>
        /// <returns></returns>
        public Divisor GetDivisor()
        {
            // The divisor service is chosen by platform. Script sources have no case and fall
            // through to the exception.
            var svc = GlobalServices.Get<SchemaService>(Platform);
            switch (Type)
            {
                case SourceInfoTypes.Connection:
                    return svc.GetDivisor(Conn);
                case SourceInfoTypes.Snapshot:
                    // With several snapshots, only the first one decides the divisor.
                    return svc.GetDivisor(Snapshots[0]);
                case SourceInfoTypes.DataReader:
                    // The reader's stream is opened fresh and read only as far as the snapshot
                    // metadata, and it is disposed on return. This relies on the data starting
                    // with a snapshot's metadata.
                    using (var stream = DataReader.GetData())
                    {
                        var options = SchemaSnapshot.ReadMetadata(stream);
                        return svc.GetDivisorFromSnapshotMetadata(options);
                    }
                default:
                        throw new ApplicationException("Wrong logical branch.");
            }
        }
        #endregion

        #region Slot number
        public void SetSlotNumber(int number)
        {
            // The slot number can be set only once; a second call throws even when it passes the
            // same number.
            if (m_slotNumber != null)
                throw new ArgumentException("Try set slot number to source info with exists number", "number");
            m_slotNumber = number;
        }
        #endregion
        /// <summary>
        ///     Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        ///     A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return string.Format("Name:{0} Type:{1}", FriendlyName, Type);
        }

        /// <summary>
        /// Unlike CreateSourceClone, this keeps the friendly name as it is and copies the options
        /// for every kind. Payload objects are still shared, and slot number and StorageIndex are
        /// not copied.
        /// </summary>
        public SourceInfo Clone()
        {
            return new SourceInfo(m_platform, m_friendlyName, m_type, m_conn, m_snapshots, m_script, m_options.Clone(), m_reader);
        }
    }
}
