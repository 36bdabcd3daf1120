using System;
using System.IO;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Options;
using Quest.Schema.Common.Interfaces.Snapshot;
using Quest.Schema.Common.Interfaces.Sources;
using Quest.Shared;

namespace Quest.Schema.Common.Interfaces.Tests
{
	/// <summary>
	/// Plays the MSSQL platform module for the source tests: its connection type, source info service
	/// and snapshot service. A service another test class registered already is kept.
	/// </summary>
	static class SourcesPlatform
	{
		static SourcesPlatform()
		{
			RegisterIfMissing<SourceInfoService>(new MssqlSourceInfoService());
			RegisterIfMissing(new SnapshotService(ProviderPlatforms.MSSQL));
		}

		public static void Initialize() { }

		static void RegisterIfMissing<TService>(TService service) where TService : GlobalService
		{
			try { GlobalServices.Get<TService>(ProviderPlatforms.MSSQL); }
			catch (ApplicationException) { GlobalServices.Register(ProviderPlatforms.MSSQL, service); }
		}

		/// <summary>
		/// Snapshot whose header describes it by <paramref name="description"/>.
		/// </summary>
		public static SchemaSnapshot NewSnapshot(string description, ProviderPlatforms platform, params byte[] data)
		{
			var metadata = new OptionsStorage(platform, OptionGroups.Snapshot.Header);
			metadata.SetValue(CommonOptions.Snapshot.Header.Description, description);
			return new SchemaSnapshot(metadata, data);
		}

		public sealed class Conn : IScriptRunner
		{
			public Conn(string name) { FriendlyName = name; }
			public ProviderPlatforms Platform => ProviderPlatforms.MSSQL;
			public string FriendlyName { get; }
		}

		/// <summary>
		/// Saves a connection by its name; names a source by its type and the description option.
		/// </summary>
		sealed class MssqlSourceInfoService : SourceInfoService
		{
			public override void Serialize(IScriptRunner conn, BinaryWriter writer) => writer.Write(conn.FriendlyName);
			public override IScriptRunner DeserializeConn(BinaryReader reader) => new Conn(reader.ReadString());
			public override string GetFriendlyNameFromOptions(SourceInfoTypes type, OptionsStorage options) =>
				type + ":" + options.GetValue(CommonOptions.Snapshot.Header.Description);
		}
	}
}
