/*
 * Shared singleton formatter whose two methods both throw NotSupportedException naming the type,
 * so a value that reaches serialization fails at once instead of writing or reading any bytes.
 */
using System;
using System.IO;

namespace Quest.Shared.Serialization
{
	/// <summary>
	/// Placeholder formatter for values that are never serialized; using it throws.
	/// </summary>
	public sealed class FakeFormatter<T> : Formatter<T>
	{
		public static readonly FakeFormatter<T> Instance = new FakeFormatter<T>();

		/// <summary>
		/// Private, so Instance is the only instance per T.
		/// </summary>
		FakeFormatter()
		{
		}

		public override void SerializeTo(T value, BinaryWriter writer)
		{
			throw new NotSupportedException(string.Format("Values of type '{0}' are not serializable.", typeof(T).FullName));
		}

		public override T DeserializeFrom(BinaryReader reader)
		{
			throw new NotSupportedException(string.Format("Values of type '{0}' are not serializable.", typeof(T).FullName));
		}
	}
}
