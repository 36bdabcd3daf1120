using System.IO;

namespace Quest.Shared.Serialization
{
	/// <summary>
	/// Formatter of a reference type whose layout is versioned by a short: writes a null marker,
	/// then the version, then the value; reading hands the version to <see cref="ProtectedDeserializeFrom"/>.
	/// </summary>
	public abstract class CompatibilityClassFormatter<T> : ClassFormatter<T>
		where T : class
	{
		protected sealed override void SerializeNotNullTo(T value, BinaryWriter writer)
		{
			writer.Write(GetCompatibilityVersion(value));
			ProtectedSerializeTo(value, writer);
		}

		protected sealed override T DeserializeNotNullFrom(BinaryReader reader)
		{
			short compatibility = reader.ReadInt16();
			return ProtectedDeserializeFrom(compatibility, reader);
		}

		/// <summary>
		/// Writes the not null value after its version.
		/// </summary>
		protected abstract void ProtectedSerializeTo(T value, BinaryWriter writer);

		/// <summary>
		/// Reads a not null value written with the given version.
		/// </summary>
		protected abstract T ProtectedDeserializeFrom(short compatibility, BinaryReader reader);

		/// <summary>
		/// Version of the layout the value is written with.
		/// </summary>
		protected abstract short GetCompatibilityVersion(T value);
	}
}
