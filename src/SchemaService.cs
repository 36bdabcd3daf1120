using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Options;
using Quest.Schema.Common.Interfaces.Snapshot;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Shared;
using Quest.Shared.Localization;

namespace Quest.Schema.Common.Interfaces
{
	/// <summary>
	/// Schema facts of one platform: names of its paths and object types, the divisor of a source
	/// and the defaults of sync script generation. A platform module registers it for its platform.
	/// </summary>
	public abstract class SchemaService : GlobalService
	{
		/// <summary>
		/// Full name of the object a path leads to.
		/// </summary>
		public abstract ILocalizer<SearchLevels<string>, string> LevelsFullNameLocalizer { get; }

		/// <summary>
		/// Raw (not localized) name of an object type index.
		/// </summary>
		public abstract ILocalizer<int, string> TypeRawNameLocalizer { get; }

		/// <summary>
		/// Divisor of the database behind a live connection.
		/// </summary>
		public abstract Divisor GetDivisor(IScriptRunner conn);

		public abstract Divisor GetDivisor(SchemaSnapshot snapshot);

		/// <summary>
		/// Divisor read from the header of a snapshot package.
		/// </summary>
		public abstract Divisor GetDivisorFromSnapshotMetadata(OptionsStorage metadata);

		/// <summary>
		/// Default directory of a generated sync script.
		/// </summary>
		public abstract string DefaultSyncGenerationDirectory { get; }

		/// <summary>
		/// Default file name of a generated sync script.
		/// </summary>
		public abstract string DefaultSyncGenerationName { get; }
	}
}
