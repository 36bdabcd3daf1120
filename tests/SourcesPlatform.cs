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

		/// <summary>
		/// Runs the static constructor.
		/// </summary>
		public static void Initialize()
		{
		}

		static void RegisterIfMissing<TService>(TService service) where TService : GlobalService
		{
			try
			{
				GlobalServices.Get<TService>(ProviderPlatforms.MSSQL);
			}
			catch (ApplicationException)
			{
				GlobalServices.Register(ProviderPlatforms.MSSQL, service);
			}
		}

		/// <summary>
		/// Snapshot of the platform whose header describes it by <paramref name="description"/>.
		/// </summary>
		public static SchemaSnapshot NewSnapshot(string description, ProviderPlatforms platform = ProviderPlatforms.MSSQL, params byte[] data)
		{
			var metadata = new OptionsStorage(platform, OptionGroups.Snapshot.Header);
			metadata.SetValue(CommonOptions.Snapshot.Header.Description, description);
			return new SchemaSnapshot(metadata, data);
		}

		/// <summary>
		/// Live connection of the platform, known by its name.
		/// </summary>
		public sealed class Conn : IScriptRunner
		{
			public Conn(string name) { FriendlyName = name; }
			public ProviderPlatforms Platform { get { return ProviderPlatforms.MSSQL; } }
			public string FriendlyName { get; }
		}

		sealed class MssqlSourceInfoService : SourceInfoService
		{
			public override void Serialize(IScriptRunner conn, BinaryWriter writer) { writer.Write(conn.FriendlyName); }
			public override IScriptRunner DeserializeConn(BinaryReader reader) { return new Conn(reader.ReadString()); }
			public override string GetFriendlyNameFromOptions(SourceInfoTypes type, OptionsStorage options)
			{
				return type + ":" + options.GetValue(CommonOptions.Snapshot.Header.Description);
			}
		}
	}
}
