/*
 * A single shared instance, reachable only through Instance, reads fields back in exactly the
 * order SerializeTo writes them.
 */
using System.Data.SqlTypes;
using System.IO;

namespace Quest.Shared.Serialization.Declaration
{
	/// <summary>
	/// Formatter of <see cref="SqlDecimal"/>: a null marker, then precision, scale, sign and the
	/// four data words.
	/// </summary>
	public sealed class SqlDecimalFormatter : Formatter<SqlDecimal>
	{
		public static readonly SqlDecimalFormatter Instance = new SqlDecimalFormatter();

		SqlDecimalFormatter()
		{
		}

		public override void SerializeTo(SqlDecimal value, BinaryWriter writer)
		{
			writer.Write(value.IsNull);
			if (value.IsNull)
				return;
			writer.Write(value.Precision);
			writer.Write(value.Scale);
			writer.Write(value.IsPositive);
			// Data always holds four ints, which is why DeserializeFrom reads a fixed count of
			// four.
			int[] data = value.Data;
			for (int i = 0; i < data.Length; i++)
				writer.Write(data[i]);
		}

		public override SqlDecimal DeserializeFrom(BinaryReader reader)
		{
			// This flag is true for null, the inverse of ClassFormatter's marker, so a null value
			// costs one byte.
			if (reader.ReadBoolean())
				return SqlDecimal.Null;
			byte precision = reader.ReadByte();
			byte scale = reader.ReadByte();
			bool positive = reader.ReadBoolean();
			int[] data = new int[4];
			for (int i = 0; i < data.Length; i++)
				data[i] = reader.ReadInt32();
			return new SqlDecimal(precision, scale, positive, data);
		}
	}
}
