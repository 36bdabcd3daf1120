using System.Diagnostics;
using Quest.Shared;

namespace Quest.Schema.Common.Interfaces.Snapshot
{
	/// <summary>
	/// Snapshot service of a platform; a platform module registers one through
	/// <see cref="GlobalServices"/> for its platform.
	/// </summary>
	public class SnapshotService : GlobalService
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly SnapshotManager m_manager;

		public SnapshotService(ProviderPlatforms platform)
		{
			m_manager = new SnapshotManager(platform);
		}

		/// <summary>
		/// Opens the snapshot packages of the platform.
		/// </summary>
		public SnapshotManager Manager
		{
			[DebuggerStepThrough] get { return m_manager; }
		}
	}
}
