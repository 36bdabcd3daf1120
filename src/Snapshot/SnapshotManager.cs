using System.Diagnostics;
using System.IO;
using Quest.Shared;

namespace Quest.Schema.Common.Interfaces.Snapshot
{
	/// <summary>
	/// Opens the snapshot packages of one platform.
	/// </summary>
	public sealed class SnapshotManager
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly ProviderPlatforms m_platform;

		public SnapshotManager(ProviderPlatforms platform)
		{
			m_platform = platform;
		}

		/// <summary>
		/// Reads the snapshot package saved in the file.
		/// </summary>
		/// <exception cref="InvalidSnapshotPackageException">The file holds no snapshot package, or one of another platform.</exception>
		public SchemaSnapshot Create(string path)
		{
			SchemaSnapshot snapshot;
			using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
				snapshot = SchemaSnapshot.Load(stream);

			if (snapshot.Platform.Platform != m_platform)
				throw new InvalidSnapshotPackageException(string.Format("Snapshot package '{0}' is of platform {1}, not {2}.", path, snapshot.Platform.Platform, m_platform));
			return snapshot;
		}
	}
}
