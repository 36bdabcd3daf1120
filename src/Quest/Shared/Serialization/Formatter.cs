using System.IO;

namespace Quest.Shared.Serialization
{
	/// <summary>
	/// Writes values of <typeparamref name="T"/> to a binary stream and reads them back.
	/// </summary>
	public abstract class Formatter<T>
	{
		public abstract void SerializeTo(T value, BinaryWriter writer);

		public abstract T DeserializeFrom(BinaryReader reader);
	}
}
