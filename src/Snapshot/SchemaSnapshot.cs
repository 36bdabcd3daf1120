using System.Diagnostics;
using System.IO;
using System.Text;
using Quest.Schema.Common.Interfaces.Base;
using Quest.Schema.Common.Interfaces.Options;
using Quest.Shared;
using Quest.Shared.Serialization;

namespace Quest.Schema.Common.Interfaces.Snapshot
{
	/// <summary>
	/// Schema snapshot: a header (the metadata options) and the schema data the platform module
	/// wrote. Saved and serialized as a snapshot package:
	/// the signature "QSNP", a format version byte, the metadata (<see cref="OptionsStorage"/>
	/// formatter), the data length (Int32) and the data bytes.
	/// </summary>
	[SerializableFormatter(typeof(Formatter))]
	public sealed class SchemaSnapshot
	{
		/// <summary> First bytes of every snapshot package. </summary>
		private static readonly byte[] ms_signature = { (byte)'Q', (byte)'S', (byte)'N', (byte)'P' };

		/// <summary> Format version written into new packages. </summary>
		private const byte PackageVersion = 1;

		private static readonly Formatter<OptionsStorage> ms_metadataFormatter = Formatters.GetFormatter<OptionsStorage>();

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly OptionsStorage m_metadata;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly byte[] m_data;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly IPlatformInfo m_platform;

		/// <param name="metadata">Header of the snapshot; its platform is the snapshot's platform</param>
		/// <param name="data">Schema data in the platform's own format</param>
		public SchemaSnapshot(OptionsStorage metadata, byte[] data)
		{
			m_metadata = metadata;
			m_data = data;
			m_platform = new PlatformInfo(metadata.Platform);
		}

		/// <summary>
		/// Platform the snapshot was taken from.
		/// </summary>
		public IPlatformInfo Platform
		{
			[DebuggerStepThrough] get { return m_platform; }
		}

		/// <summary>
		/// Header of the snapshot.
		/// </summary>
		public OptionsStorage Metadata
		{
			[DebuggerStepThrough] get { return m_metadata; }
		}

		/// <summary>
		/// Schema data in the platform's own format.
		/// </summary>
		public byte[] Data
		{
			[DebuggerStepThrough] get { return m_data; }
		}

		/// <summary>
		/// Writes the snapshot package to the stream, from its current position; the stream stays
		/// open.
		/// </summary>
		public void Save(Stream stream)
		{
			using (BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8, true))
			{
				WritePackage(writer);
				writer.Flush();
			}
		}

		/// <summary>
		/// Reads only the header of the snapshot package starting at the stream's current position;
		/// the stream stays open.
		/// </summary>
		/// <exception cref="InvalidSnapshotPackageException">The stream holds no snapshot package.</exception>
		public static OptionsStorage ReadMetadata(Stream stream)
		{
			using (BinaryReader reader = new BinaryReader(stream, Encoding.UTF8, true))
				return ReadHeader(reader);
		}

		/// <summary>
		/// Reads a whole snapshot package starting at the stream's current position; the stream
		/// stays open.
		/// </summary>
		/// <exception cref="InvalidSnapshotPackageException">The stream holds no snapshot package.</exception>
		internal static SchemaSnapshot Load(Stream stream)
		{
			using (BinaryReader reader = new BinaryReader(stream, Encoding.UTF8, true))
				return ReadPackage(reader);
		}

		private void WritePackage(BinaryWriter writer)
		{
			writer.Write(ms_signature);
			writer.Write(PackageVersion);
			ms_metadataFormatter.SerializeTo(m_metadata, writer);
			writer.Write(m_data.Length);
			writer.Write(m_data);
		}

		private static SchemaSnapshot ReadPackage(BinaryReader reader)
		{
			OptionsStorage metadata = ReadHeader(reader);
			int length;
			try
			{
				length = reader.ReadInt32();
			}
			catch (EndOfStreamException e)
			{
				throw new InvalidSnapshotPackageException("Snapshot package is truncated.", e);
			}
			if (length < 0)
				throw new InvalidSnapshotPackageException("Snapshot package has a wrong data length.");
			byte[] data = reader.ReadBytes(length);
			if (data.Length != length)
				throw new InvalidSnapshotPackageException("Snapshot package is truncated.");
			return new SchemaSnapshot(metadata, data);
		}

		/// <summary>
		/// Reads the signature, the format version and the metadata.
		/// </summary>
		private static OptionsStorage ReadHeader(BinaryReader reader)
		{
			byte[] signature = reader.ReadBytes(ms_signature.Length);
			if (signature.Length != ms_signature.Length)
				throw new InvalidSnapshotPackageException("Stream is too short for a snapshot package.");
			for (int i = 0; i < ms_signature.Length; i++)
				if (signature[i] != ms_signature[i])
					throw new InvalidSnapshotPackageException("Stream holds no snapshot package.");

			byte version;
			OptionsStorage metadata;
			try
			{
				version = reader.ReadByte();
				if (version != PackageVersion)
					throw new InvalidSnapshotPackageException(string.Format("Snapshot package version {0} is not supported.", version));
				metadata = ms_metadataFormatter.DeserializeFrom(reader);
			}
			catch (EndOfStreamException e)
			{
				throw new InvalidSnapshotPackageException("Snapshot package is truncated.", e);
			}
			if (metadata == null)
				throw new InvalidSnapshotPackageException("Snapshot package has no metadata.");
			return metadata;
		}

		/// <summary>
		/// Platform of a snapshot.
		/// </summary>
		[DebuggerDisplay("{Platform}")]
		private sealed class PlatformInfo : IPlatformInfo
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private readonly ProviderPlatforms m_platform;

			public PlatformInfo(ProviderPlatforms platform)
			{
				m_platform = platform;
			}

			public ProviderPlatforms Platform
			{
				[DebuggerStepThrough] get { return m_platform; }
			}
		}

		/// <summary>
		/// Writes the snapshot package itself after the null marker.
		/// </summary>
		private sealed class Formatter : ClassFormatter<SchemaSnapshot>
		{
			protected override void SerializeNotNullTo(SchemaSnapshot value, BinaryWriter writer)
			{
				value.WritePackage(writer);
			}

			protected override SchemaSnapshot DeserializeNotNullFrom(BinaryReader reader)
			{
				return ReadPackage(reader);
			}
		}
	}
}
