using System.IO;
using Quest.Shared.Serialization;
using Xunit;

namespace Quest.Schema.Common.Interfaces.Tests
{
	/// <summary>
	/// Binary round trips for the tests: the value is written with a field after it, and reading
	/// the value must leave that field intact.
	/// </summary>
	internal static class Serialized
	{
		const int NextField = 0x5E471E1;

		public static T RoundTrip<T>(T value)
		{
			return RoundTrip(Formatters.GetFormatter<T>(), value);
		}

		public static T RoundTrip<T>(Formatter<T> formatter, T value)
		{
			var stream = new MemoryStream();
			var writer = new BinaryWriter(stream);
			formatter.SerializeTo(value, writer);
			writer.Write(NextField);
			stream.Position = 0;
			var reader = new BinaryReader(stream);
			T result = formatter.DeserializeFrom(reader);
			Assert.Equal(NextField, reader.ReadInt32());
			return result;
		}
	}
}
