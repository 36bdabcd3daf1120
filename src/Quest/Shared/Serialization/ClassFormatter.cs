using System.IO;

namespace Quest.Shared.Serialization
{
	/// <summary>
	/// Formatter of a reference type: writes a null marker, then the value itself when it is not null.
	/// </summary>
	public abstract class ClassFormatter<T> : Formatter<T>
		where T : class
	{
		public sealed override void SerializeTo(T value, BinaryWriter writer)
		{
			writer.Write(value != null);
			if (value != null)
				SerializeNotNullTo(value, writer);
		}

		public sealed override T DeserializeFrom(BinaryReader reader)
		{
			if (!reader.ReadBoolean())
				return null;
			return DeserializeNotNullFrom(reader);
		}

		protected abstract void SerializeNotNullTo(T value, BinaryWriter writer);

		protected abstract T DeserializeNotNullFrom(BinaryReader reader);
	}
}
