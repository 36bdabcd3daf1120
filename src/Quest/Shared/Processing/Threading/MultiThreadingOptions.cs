using System.IO;
using Quest.Shared.Serialization;

namespace Quest.Shared.Processing.Threading
{
	/// <summary>
	/// Settings of multi-threaded processing, kept as an option value.
	/// </summary>
	[SerializableFormatter(typeof(Formatter))]
	public sealed class MultiThreadingOptions
	{
		/// <summary>
		/// The options hold no settings of their own, so only the null marker is written.
		/// </summary>
		private sealed class Formatter : ClassFormatter<MultiThreadingOptions>
		{
			protected override void SerializeNotNullTo(MultiThreadingOptions value, BinaryWriter writer)
			{
			}

			protected override MultiThreadingOptions DeserializeNotNullFrom(BinaryReader reader)
			{
				return new MultiThreadingOptions();
			}
		}
	}
}
