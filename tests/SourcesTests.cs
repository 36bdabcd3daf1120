/*
 * Tests comparison sources: snapshot packages and their header, data readers backed by memory or
 * files, SourceInfo for connections, snapshots, scripts and readers, and SourceInfoCollection with
 * its slot numbers, source and target. Services come from SourcesPlatform, whose static
 * constructor runs on the first test. Files that tests create are recorded and deleted when the
 * test instance is disposed. Round trips use Serialized, which also checks that nothing after the
 * value is consumed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Quest.Schema.Common.Interfaces.Options;
using Quest.Schema.Common.Interfaces.Scripting;
using Quest.Schema.Common.Interfaces.Shared;
using Quest.Schema.Common.Interfaces.Snapshot;
using Quest.Schema.Common.Interfaces.Sources;
using Quest.Shared;
using Quest.Shared.Serialization;
using Xunit;
using static Quest.Schema.Common.Interfaces.Sources.SourceInfoTypes;
using static Quest.Schema.Common.Interfaces.Tests.Serialized;

namespace Quest.Schema.Common.Interfaces.Tests
{
	/// <summary>
	/// xUnit creates one instance per test and disposes it afterwards, so each test's temp files
	/// are removed when it ends.
	/// </summary>
	public class SourcesTests : IDisposable
	{
		const ProviderPlatforms Mssql = ProviderPlatforms.MSSQL;
		static readonly OptionInfo<string> Description = CommonOptions.Snapshot.Header.Description;
		static readonly OptionInfo<bool> ExcludePermissions = CommonOptions.Snapshot.LoadExtra.ExcludePermissions;
		readonly List<string> m_files = new List<string>();

		/// <summary>
		/// Initialize is empty; calling it triggers the SourcesPlatform static constructor, which
		/// registers the MSSQL services before any test uses them.
		/// </summary>
		public SourcesTests() { SourcesPlatform.Initialize(); }

		/// <summary>
		/// File.Delete does not throw for a file that is already gone, such as one a reader deleted
		/// itself.
		/// </summary>
		public void Dispose() { m_files.ForEach(File.Delete); }

		/// <summary>
		/// In-memory reader. Each GetData call returns a new stream over the same bytes, so the
		/// reader can be read repeatedly.
		/// </summary>
		sealed class MemoryReader : SourceDataReader
		{
			readonly string m_name;
			readonly byte[] m_data;
			public MemoryReader(string name, params byte[] data) { m_name = name; m_data = data; }
			public override bool IsDynamic => true;
			public override string SourceName => m_name;
			public override Stream GetData() => new MemoryStream(m_data);
			public override string GetFriendlyName() => m_name;
		}

		/// <summary>
		/// GetTempFileName creates the file, and its path is recorded before writing so cleanup
		/// covers it even if the write fails.
		/// </summary>
		string NewFile(byte[] content)
		{
			string path = Path.GetTempFileName();
			m_files.Add(path);
			File.WriteAllBytes(path, content);
			return path;
		}

		static byte[] Package(SchemaSnapshot snapshot)
		{
			var stream = new MemoryStream();
			snapshot.Save(stream);
			return stream.ToArray();
		}

		/// <summary>
		/// Disposes the reader's stream after copying it, which releases the file handle for
		/// file-backed readers.
		/// </summary>
		static byte[] ReadAll(SourceDataReader reader)
		{
			var copy = new MemoryStream();
			using (Stream stream = reader.GetData())
				stream.CopyTo(copy);
			return copy.ToArray();
		}

		/// <summary>
		/// Options of the DefaultInstance group. The description shows up in the source's friendly
		/// name, as in "Script:adhoc".
		/// </summary>
		static OptionsStorage ScriptOptions(string description)
		{
			var options = new OptionsStorage(Mssql, OptionGroups.Snapshot.DefaultInstance);
			options.SetValue(Description, description);
			return options;
		}

		/// <summary> Without a name a data reader source reads another reader, with one a file. </summary>
		SourceInfo NewSource(SourceInfoTypes type, FriendlyName name = null)
		{
			// Each type gets one fixed payload: connection "prod", a "nightly" snapshot with bytes
			// 1 and 2, a one-line script with "adhoc" options, or "orders" data 3 and 4.
			switch (type)
			{
				case Connection: return SourceInfo.CreateSourceForConn(name, new SourcesPlatform.Conn("prod"));
				case SourceInfoTypes.Snapshot: return SourceInfo.CreateSourceForSnapshot(name, SourcesPlatform.NewSnapshot("nightly", Mssql, 1, 2));
				case Script: return SourceInfo.CreateSourceForLoadFromScript(name, "create table t1 (c1 int)", ScriptOptions("adhoc"));
				default:
					return name == null ? SourceInfo.CreateSourceForReader(Mssql, null, new MemoryReader("orders", 3, 4))
						: SourceInfo.CreateSourceForFileReader(Mssql, name, NewFile(new byte[] { 3, 4 }));
			}
		}

		/// <summary>
		/// A slot is set only when one is given; otherwise the collection assigns one when the info
		/// is added.
		/// </summary>
		static SourceInfo NewConn(string name = "prod", int? slot = null)
		{
			var info = SourceInfo.CreateSourceForConn(null, new SourcesPlatform.Conn(name));
			if (slot != null)
				info.SetSlotNumber(slot.Value);
			return info;
		}

		/// <summary>
		/// Returns whichever payload property is set, so the clone test can check that the payload
		/// object itself is shared.
		/// </summary>
		static object Payload(SourceInfo info) => (object)info.Conn ?? (object)info.Snapshots ?? (object)info.Script ?? info.DataReader;

		/// <summary>
		/// A text form of the payload, used to compare across a round trip, where deserialized
		/// payloads are new objects. Snapshots give their description and Base64 data, and readers
		/// give their name and Base64 content.
		/// </summary>
		static string PayloadText(SourceInfo info)
		{
			switch (info.Type)
			{
				case Connection: return info.Conn.FriendlyName;
				case SourceInfoTypes.Snapshot: return string.Join(",", info.Snapshots.Select(s => s.Metadata.GetValue(Description) + ":" + Convert.ToBase64String(s.Data)));
				case Script: return info.Script.Value;
				default: return info.DataReader.GetFriendlyName() + ":" + Convert.ToBase64String(ReadAll(info.DataReader));
			}
		}

		// Snapshots

		[Fact]
		public void SavedPackage_OpensThroughSnapshotServiceAndGivesItsHeader()
		{
			string path = NewFile(Package(SourcesPlatform.NewSnapshot("nightly", Mssql, 1, 2, 3)));
			SchemaSnapshot snapshot = GlobalServices.Get<SnapshotService>(Mssql).Manager.Create(path);
			Assert.Equal(new byte[] { 1, 2, 3 }, snapshot.Data);
			// A snapshot source built from a file path loads the same data as the manager.
			SourceInfo info = SourceInfo.CreateSourceForSnapshot(Mssql, new FriendlyName("base", null), path);
			Assert.Equal(new byte[] { 1, 2, 3 }, Assert.Single(info.Snapshots).Data);
			using (Stream stream = File.OpenRead(path))
			{
				// After ReadMetadata returns the header, the next Int32 must read 3, the number of
				// data bytes in this package.
				Assert.Equal("nightly", SchemaSnapshot.ReadMetadata(stream).GetValue(Description));
				Assert.Equal(3, new BinaryReader(stream).ReadInt32());
			}
		}

		/// <summary>
		/// Each row is a short stream that ReadMetadata must reject with
		/// InvalidSnapshotPackageException.
		/// </summary>
		[Theory]
		[InlineData(new byte[] { 81, 83, 78 })]
		[InlineData(new byte[] { 88, 83, 78, 80, 1 })]
		[InlineData(new byte[] { 81, 83, 78, 80 })]
		[InlineData(new byte[] { 81, 83, 78, 80, 2, 1 })]
		[InlineData(new byte[] { 81, 83, 78, 80, 1, 1 })]
		[InlineData(new byte[] { 81, 83, 78, 80, 1, 0 })]
		public void ReadMetadata_ThrowsForStreamHoldingNoPackage(byte[] bytes)
		{
			Assert.Throws<InvalidSnapshotPackageException>(() => SchemaSnapshot.ReadMetadata(new MemoryStream(bytes)));
		}

		/// <summary>
		/// Rows: an intact package written for All must be refused by the MSSQL manager, and an
		/// MSSQL package missing its last byte must be refused too.
		/// </summary>
		[Theory]
		[InlineData(ProviderPlatforms.All, 0)]
		[InlineData(ProviderPlatforms.MSSQL, 1)]
		public void SnapshotManager_RejectsPackageOfOtherPlatformOrTruncatedData(ProviderPlatforms platform, int cut)
		{
			byte[] package = Package(SourcesPlatform.NewSnapshot("nightly", platform, 1, 2));
			string path = NewFile(package.Take(package.Length - cut).ToArray());
			Assert.Throws<InvalidSnapshotPackageException>(() => GlobalServices.Get<SnapshotService>(Mssql).Manager.Create(path));
		}

		// Data readers

		[Fact]
		public void Convert_CopiesOtherReaderIntoTempFileRemovedOnDispose()
		{
			// Null converts to null, and a FileDataReader is returned as it is.
			Assert.Null(FileDataReader.Convert(null));
			var fileReader = new FileDataReader(NewFile(new byte[] { 5, 6 }));
			Assert.Same(fileReader, FileDataReader.Convert(fileReader));
			fileReader.Dispose();
			// Disposing a reader over a file it was given leaves that file in place.
			Assert.True(File.Exists(fileReader.FilePath));

			// Any other reader is copied into a temp file, and its friendly name is kept.
			FileDataReader converted = FileDataReader.Convert(new MemoryReader("orders", 1, 2, 3));
			Assert.Equal(new byte[] { 1, 2, 3 }, ReadAll(converted));
			Assert.Equal("orders", converted.GetFriendlyName());
			string tempPath;
			// GetData returns a FileStream, whose Name gives the temp path.
			using (var stream = (FileStream)converted.GetData())
				tempPath = stream.Name;
			Assert.True(File.Exists(tempPath));
			converted.Dispose();
			// Disposing the converted reader deletes its temp file.
			Assert.False(File.Exists(tempPath));
		}

		[Theory]
		[InlineData(false, new byte[] { 1, 2, 3 })]
		[InlineData(true, new byte[] { 4, 5 })]
		public void FileDataReader_RoundTripKeepsDataNameAndNextField(bool fromPath, byte[] data)
		{
			// The false row reads from a converted temp file and the true row from a named file.
			// Either way the copy must point at the same path.
			FileDataReader reader = fromPath ? new FileDataReader("orders", NewFile(data)) : FileDataReader.Convert(new MemoryReader("orders", data));
			using (FileDataReader copy = RoundTrip(reader))
			{
				Assert.Equal(data, ReadAll(copy));
				Assert.Equal("orders", copy.GetFriendlyName());
				Assert.Equal(reader.FilePath, copy.FilePath);
			}
		}

		// Sources

		[Theory]
		[InlineData(Connection, "prod")]
		[InlineData(SourceInfoTypes.Snapshot, "Snapshot:nightly")]
		[InlineData(Script, "Script:adhoc")]
		[InlineData(DataReader, "orders")]
		public void Create_NamesSourceAfterItsPayloadWhenNoNameIsGiven(SourceInfoTypes type, string name)
		{
			// With no name given, the name comes from the payload: the connection name, the reader
			// name, or the type and description from GetFriendlyNameFromOptions.
			SourceInfo info = NewSource(type);
			Assert.Equal(type, info.Type);
			Assert.Equal(Mssql, info.Platform);
			Assert.Equal(name, info.FriendlyName.ToString());
			// Every source's options include the LoadExtra group.
			Assert.True(info.Options.Contains(OptionGroups.Snapshot.LoadExtra));
		}

		[Fact]
		public void Create_RejectsMissingOrWrongPayload()
		{
			Assert.Throws<ArgumentNullException>(() => SourceInfo.CreateSourceForLoadFromScript(null, (ScriptTextStorage)null, ScriptOptions("x")));
			Assert.Throws<ArgumentNullException>(() => SourceInfo.CreateSourceForLoadFromScript(null, "x", null));
			// Script options must belong to the DefaultInstance group; Header options are
			// rejected.
			Assert.Throws<ArgumentException>(() => SourceInfo.CreateSourceForLoadFromScript(null, "x", new OptionsStorage(Mssql, OptionGroups.Snapshot.Header)));
			Assert.Throws<ArgumentNullException>(() => SourceInfo.CreateSourceForSnapshot(null, (SchemaSnapshot[])null));
			// Assert.Throws matches the exact type, so a null reader must raise a plain Exception.
			Assert.Throws<Exception>(() => SourceInfo.CreateSourceForReader(Mssql, null, null));
		}

		[Theory]
		[InlineData(Connection)]
		[InlineData(SourceInfoTypes.Snapshot)]
		[InlineData(Script)]
		[InlineData(DataReader)]
		public void CloneSharesPayloadButNotSlot_RoundTripKeepsSlotNameOptionsAndPayload(SourceInfoTypes type)
		{
			// Slot 4 and a changed option are set so the test can show what the clone drops and
			// what the round trip keeps.
			SourceInfo info = NewSource(type, new FriendlyName("base", "desc"));
			info.SetSlotNumber(4);
			info.Options.SetValue(ExcludePermissions, true);
			SourceInfo clone = SourceInfo.CreateSourceClone(info);
			Assert.Equal(type, clone.Type);
			Assert.Same(info.FriendlyName, clone.FriendlyName);
			Assert.Same(Payload(info), Payload(clone));
			// The clone shares the name and payload but gets its own options and no slot.
			Assert.Null(clone.SlotNumber);
			Assert.NotSame(info.Options, clone.Options);

			SourceInfo copy = RoundTrip(info);
			Assert.Equal(type, copy.Type);
			Assert.Equal(Mssql, copy.Platform);
			Assert.Equal(4, copy.SlotNumber);
			// A friendly name with a description prints as "base (desc)".
			Assert.Equal("base (desc)", copy.FriendlyName.ToString());
			Assert.True(copy.Options.GetValue(ExcludePermissions));
			Assert.Equal(PayloadText(info), PayloadText(copy));
		}

		// Source sets

		[Fact]
		public void SlotNumbers_AreSetOnceUniqueAndBelowNextSlotNumber()
		{
			// Trace: slot 7 is kept, and an add without a slot gets 8, one past the highest. Slot
			// 3 fills a lower gap, so NextSlotNumber is 9.
			var set = new SourceInfoCollection();
			Assert.Equal(7, set.Add(NewConn(slot: 7)));
			Assert.Equal(8, set.Add(NewConn()));
			Assert.Equal(3, set.Add(NewConn(slot: 3)));
			Assert.Equal(9, set.NextSlotNumber);
			SourceInfo taken = NewConn(slot: 7);
			// A slot number can be set only once, and an info whose slot is already taken cannot
			// be added.
			Assert.Throws<ArgumentException>(() => taken.SetSlotNumber(4));
			Assert.Throws<ApplicationException>(() => set.Add(taken));
			set.RemoveAt(8);
			// Removing slot 8 does not lower NextSlotNumber, so the next add gets 9. Removing 8
			// again is out of range.
			Assert.Equal(9, set.Add(NewConn()));
			Assert.Throws<ArgumentOutOfRangeException>(() => set.RemoveAt(8));
			Assert.Equal(new[] { 3, 7, 9 }, set.Slots.OrderBy(slot => slot));
		}

		[Fact]
		public void SlotChanges_RaiseIndexEventsBeforeChanged()
		{
			var set = new SourceInfoCollection();
			var log = new List<string>();
			set.Changed += (s, e) => log.Add("changed");
			set.SourceIndexChanged += (s, e) => log.Add(string.Format("source {0}>{1}", e.OldValue, e.NewValue));
			set.TargetIndexChanged += (s, e) => log.Add(string.Format("target {0}>{1}", e.OldValue, e.NewValue));
			// AddSource takes slot 0 and AddTarget slot 1. Pointing the target at 0 reports 1>0.
			// Setting the source to its current 0, and removing slot 0, add no index event to the
			// log.
			set.AddSource(NewConn());
			set.AddTarget(NewConn());
			set.SourceSlotNumber = 0;
			set.TargetSlotNumber = 0;
			set.RemoveAt(0);
			Assert.Equal(new[] { "source >0", "changed", "changed", "target >1", "changed", "changed", "target 1>0", "changed", "changed" }, log);
			Assert.Null(set.Source);
			Assert.Null(set.Target);
			// Afterwards Source and Target are null, and the removed slot can no longer be chosen.
			Assert.Throws<ArgumentOutOfRangeException>(() => set.TargetSlotNumber = 0);
		}

		[Fact]
		public void SetAsReadOnly_RefusesChangesWhileCloneStaysWritable()
		{
			var set = new SourceInfoCollection(NewConn("a"), NewConn("b"));
			// Once the set is read-only, adding, removing and choosing a source must throw.
			set.SetAsReadOnly();
			Assert.Throws<ApplicationException>(() => set.Add(NewConn()));
			Assert.Throws<ApplicationException>(() => set.RemoveAt(0));
			Assert.Throws<ApplicationException>(() => set.SourceSlotNumber = 1);
			SourceInfoCollection clone = set.Clone();
			clone.RemoveAt(0);
			// The clone stays writable and keeps the slot counter, so its next slot is 2. The
			// original still holds two infos, and the clone shares their instances.
			Assert.Equal(2, clone.Add(NewConn()));
			Assert.Equal(2, set.Count);
			Assert.Same(set[1], clone.Target);
		}

		[Fact]
		public void SourceInfoCollection_GivesInfosNextSlotsAndRoundTripKeepsThem()
		{
			SourceInfo source = NewConn("a");
			// The first info becomes the source in slot 0 and the second the target in slot 1.
			var set = new SourceInfoCollection(source, NewConn("b"));
			Assert.Same(source, set.Source);
			Assert.Equal(2, set.Add(NewConn("c")));
			set.RemoveAt(0);
			set.SetAsReadOnly();
			SourceInfoCollection copy = RoundTrip(set);
			// The source slot was removed, so it reads back null. Read-only state and
			// NextSlotNumber 3 survive the round trip.
			Assert.Null(copy.SourceSlotNumber);
			Assert.Equal("b", copy.Target.Conn.FriendlyName);
			Assert.True(copy.ReadOnly);
			Assert.Equal(3, copy.NextSlotNumber);
			Assert.Equal(new[] { "1:b1", "2:c2" }, copy.GetSourcesWithSlotNumbers().Select(p => p.Key + ":" + p.Value.Conn.FriendlyName + p.Value.SlotNumber).OrderBy(s => s));
		}

		/// <summary>
		/// Writes what version 1 wrote: no source or target, writable, a list of infos.
		/// </summary>
		sealed class LegacySetWriter : CompatibilityClassFormatter<List<SourceInfo>>
		{
			/// <summary>
			/// Compatibility version 1 makes the real collection formatter take its version 1
			/// reading path.
			/// </summary>
			protected override short GetCompatibilityVersion(List<SourceInfo> value) { return 1; }
			protected override void ProtectedSerializeTo(List<SourceInfo> value, BinaryWriter writer) { writer.Write(-1); writer.Write(-1); writer.Write(false); Formatters.GetFormatter<List<SourceInfo>>().SerializeTo(value, writer); }
			/// <summary>
			/// Only writing is needed; reading goes through the real collection formatter.
			/// </summary>
			protected override List<SourceInfo> ProtectedDeserializeFrom(short compatibility, BinaryReader reader) { throw new NotSupportedException(); }
		}

		[Fact]
		public void SourceInfoCollection_Version1WithSlotGapsGivesTheNextFreeSlot()
		{
			var stream = new MemoryStream();
			new LegacySetWriter().SerializeTo(new List<SourceInfo> { NewConn("a", 0), NewConn("b", 2) }, new BinaryWriter(stream));
			stream.Position = 0;
			SourceInfoCollection set = Formatters.GetFormatter<SourceInfoCollection>().DeserializeFrom(new BinaryReader(stream));
			// Version 1 data holds slots 0 and 2. The gap at 1 is not reused, and the next add
			// gets 3, one past the highest.
			Assert.Equal(3, set.Add(NewConn("c")));
		}

		[Fact]
		public void NormalizeSlots_RenumbersFromZeroAndEachInfoKeepsItsNewSlot()
		{
			var set = new SourceInfoCollection();
			// Slots are added out of order, so the test can check that renumbering follows
			// ascending slot order.
			foreach (int slot in new[] { 9, 2, 5 })
				set.Add(NewConn("s" + slot, slot));
			set.SourceSlotNumber = 5;
			set.TargetSlotNumber = 9;
			// The slots 2, 5 and 9 become 0, 1 and 2, so the source moves from 5 to 1 and the
			// target from 9 to 2. Each info's own SlotNumber is updated to match.
			set.NormalizeSlots();
			Assert.Equal("s5", set[1].Conn.FriendlyName);
			Assert.Equal(1, set.SourceSlotNumber);
			Assert.Equal(2, set.TargetSlotNumber);
			Assert.Equal(3, set.NextSlotNumber);
			Assert.All(set.GetSourcesWithSlotNumbers(), pair => Assert.Equal(pair.Key, pair.Value.SlotNumber));
		}
	}
}
