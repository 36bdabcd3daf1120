using Quest.Shared.Serialization;
using Quest.Shared.Utils;
using System;
using System.Diagnostics;
using System.IO;

namespace Quest.Schema.Common.Interfaces.Sources
{
    /// <summary>
    ///     File based data reader.
    /// </summary>
    [Serializable]
    [SerializableFormatter(typeof(Formatter))]
    public sealed class FileDataReader : SourceDataReader, IDisposable
    {
        /// <summary>
        ///     Performs conversion data to file reader if it needed
        /// </summary>
        /// <param name="reader">input reader</param>
        /// <returns>converted</returns>
        public static FileDataReader Convert(SourceDataReader reader)
        {
            // A null reader comes back as null, and a reader that is already a FileDataReader
            // comes back unchanged, with no copy made.
            if (reader == null || reader is FileDataReader)
                return (FileDataReader)reader;

            // The reader's whole stream is copied into a temp file so it can be serialized as file
            // content; the new reader deletes that file once its holder stream closes.
            var path = Path.GetTempFileName();
            using (Stream fs = new FileStream(path, FileMode.Create))
                using (var source = reader.GetData())
                    StreamHelper.StreamToStreamAppend(source, fs);

            return new FileDataReader(reader.GetFriendlyName(), null, path, true);
        }

        #region Fields

        public sealed class Formatter : CompatibilityClassFormatter<FileDataReader>
        {
            private readonly Formatter<string> m_stringFormatter = Formatters.GetFormatter<string>();

            protected override void ProtectedSerializeTo(FileDataReader value, BinaryWriter writer)
            {
                m_stringFormatter.SerializeTo(value.m_friendlyName, writer);
                m_stringFormatter.SerializeTo(value.m_filePath, writer);

                // The length is written ahead of the bytes so the reader knows how many bytes
                // belong to this file; the field after it starts right at the end of that count.
                // A stream of its own is opened, as a reader made from a caller's path has no
                // holder stream, and two serializations of one reader do not share a position.
                using (var source = value.GetData())
                {
                    writer.Write(source.Length);
                    StreamHelper.StreamToStreamAppend(source, writer.BaseStream);
                }
            }

            protected override FileDataReader ProtectedDeserializeFrom(short compatibility, BinaryReader reader)
            {
                string friendlyName;
                // Version 1 stored the name as two strings, owner and name; they are joined with a
                // dot, so owner "dbo" and name "t1" become "dbo.t1".
                if (compatibility == 1)
                {
                    var owner = m_stringFormatter.DeserializeFrom(reader);
                    var name = m_stringFormatter.DeserializeFrom(reader);
                    friendlyName = string.Format("{0}.{1}", owner, name);
                }
                else
                {
                    friendlyName = m_stringFormatter.DeserializeFrom(reader);
                }
                var filePath = m_stringFormatter.DeserializeFrom(reader);
                //Load data
                long length = reader.ReadInt64();
                // The saved bytes go to a new temp file, and exactly that many bytes are read, so
                // the rest of the stream stays where the next field expects it.
                var tempPath = Path.GetTempFileName();
                using (Stream fs = new FileStream(tempPath, FileMode.Create))
                        StreamHelper.StreamToStreamAppend(reader.BaseStream, fs, length);

                // The saved file path is kept only as the source name; the data itself is read
                // from the temp copy, which is deleted when the holder closes.
                return new FileDataReader(friendlyName, filePath, tempPath, true);
            }

            protected override short GetCompatibilityVersion(FileDataReader value)
            {
                // Writing always uses version 2, with a single friendly-name string; reading still
                // accepts version 1.
                return 2;
            }
        }
        private readonly string m_friendlyName;
        private readonly string m_filePath;

        /// <summary>
        /// The working path and holder stream stay out of binary serialization; the file contents
        /// travel in m_serializeStream and are rebuilt in OnDeserialized.
        /// </summary>
        [NonSerialized]
        private string m_workingFilePath;
        [NonSerialized]
        private Stream m_holderStream;
        private MemoryStream m_serializeStream;
        #endregion Fields

        #region Constructors
        /// <summary>
        ///     Initializes a new instance of the <see cref="FileDataReader" /> class.
        /// </summary>
        /// <param name="filePath">path to source file</param>
        public FileDataReader(string filePath)
            : this(null, filePath)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="FileDataReader" /> class.
        /// </summary>
        /// <param name="friendlyName">The friendly name.</param>
        /// <param name="filePath">The file path.</param>
        public FileDataReader(string friendlyName, string filePath)
            : this(friendlyName, filePath, filePath, false)
        {
        }

        /// <summary>
        /// When deleteOnClose is true, a holder stream opened with DeleteOnClose keeps the temp
        /// file alive and removes it once the holder is disposed.
        /// </summary>
        private FileDataReader(string friendlyName, string filePath, string workingFilePath, bool deleteOnClose)
        {
            m_friendlyName = friendlyName;
            m_filePath = filePath;
            m_workingFilePath = workingFilePath;
            if (deleteOnClose)
            {
                // While this holder is open, other opens must allow sharing it; OpenStream(false)
                // asks for Read and Delete sharing so that it can coexist with it.
                m_holderStream = OpenStream(true);
            }
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        ///     Gets a value indicating whether the source is dynamic
        ///     i.e. whether the source must be queried several times for the data or not.
        /// </summary>
        public override bool IsDynamic
        {
            [DebuggerStepThrough]
            get { return false; }
        }

        public override string SourceName
        {
            [DebuggerStepThrough]
            get { return m_filePath; }
        }

        /// <summary>
        ///     Gets the file path.
        /// </summary>
        /// <value>The file path.</value>
        public string FilePath
        {
            [DebuggerStepThrough]
            get { return m_filePath; }
        }
        #endregion Properties

        #region Public methods
        /// <summary>Retrieves the data stream.</summary>
        /// <returns>The <see cref="System.IO.Stream" /> object.</returns>
        public override Stream GetData()
        {
            return OpenStream(false);
        }

        /// <summary>Gets the name of the friendly.</summary>
        /// <returns>The string value of the friendly name.</returns>
        public override string GetFriendlyName()
        {
            return m_friendlyName;
        }

        /// <summary>Returns a <see cref="System.String" /> that represents this instance.</summary>
        /// <returns>A <see cref="System.String" /> that represents this instance.</returns>
        public override string ToString()
        {
            return string.Format("Source file {0}", m_filePath);
        }
        #endregion Public methods

        /// <summary>
        /// deleteOnClose true opens the holder, which allows only read sharing and removes the file
        /// on close; false opens an ordinary read stream that still lets the holder delete the
        /// file.
        /// </summary>
        private Stream OpenStream(bool deleteOnClose)
        {
            return new FileStream(m_workingFilePath, FileMode.Open, FileAccess.Read, //allow reading
                                     deleteOnClose? FileShare.Read : (FileShare.Read | FileShare.Delete), //allow deleting
                                     4096, //default stream buffer
                                     deleteOnClose ? FileOptions.DeleteOnClose : FileOptions.None);//delete after close
        }

        /// <summary>
        /// Disposing closes the holder and so deletes any temp file; a reader made from a caller's
        /// path has no holder, so nothing is deleted.
        /// </summary>
        public void Dispose()
        {
            if(m_holderStream != null)
                m_holderStream.Dispose();
        }

        [System.Runtime.Serialization.OnSerializing]
        private void OnSerializing(System.Runtime.Serialization.StreamingContext context)
        {
            // The file is read into memory before serializing because the file path itself is not
            // carried across.
            m_serializeStream = new MemoryStream();
            using (var source = OpenStream(false))
                StreamHelper.StreamToStreamAppend(source, m_serializeStream);
        }

        [System.Runtime.Serialization.OnSerialized]
        private void OnSerialized(System.Runtime.Serialization.StreamingContext context)
        {
            // The empty using block only disposes the buffer once serialization is done.
            using (m_serializeStream)
            {
            }
            m_serializeStream = null;
        }

        [System.Runtime.Serialization.OnDeserialized]
        private void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
        {
            using (m_serializeStream)
            {
                // On deserialization the bytes become a new temp file owned by this instance, the
                // same way the custom formatter does it.
                m_workingFilePath = Path.GetTempFileName();
                using (Stream fs = new FileStream(m_workingFilePath, FileMode.Create))
                {
                    m_serializeStream.Position = 0;
                    StreamHelper.StreamToStreamAppend(m_serializeStream, fs);
                }

                m_holderStream = OpenStream(true);
            }
            m_serializeStream = null;
        }
    }
}
