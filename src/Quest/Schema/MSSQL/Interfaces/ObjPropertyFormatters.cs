/*
 * Serializes a boxed number of one of six exact types behind a one-tag type marker, and reads it
 * back as the same boxed type. Writing emits the MultiNumberTypes tag through the enum formatter
 * and then the raw value. Reading takes the tag first and switches on it to pick the matching
 * reader call, so both sides must agree on tag and payload order. The formatter is shared through
 * the static MultiNumber field.
 */
using System.Data.SqlTypes;
using System.IO;
using Quest.Shared.Serialization;
using Quest.Shared.Serialization.Declaration;

namespace Quest.Schema.MSSQL.Interfaces
{
	//this is where to put values which are not specific to a particular module

	public abstract class ObjPropertyFormatters
	{
		private sealed class MultiNumberFormatter : CompatibilityByteClassFormatter<object>
		{
			/// <summary>
			/// Tag numbers are stored in the stream, so renumbering them would make earlier data
			/// decode as the wrong type; None is never written.
			/// </summary>
			private enum MultiNumberTypes : byte
			{ 
				None = 0,
				TinyInt = 1,
				SmallInt = 2,
				Int = 3,
				BigInt = 4,
				Decimal = 5,
				SqlDecimal = 6,
			}
			protected sealed override void ProtectedSerializeTo
			(
				object value, 
				BinaryWriter writer
			)
			{
				// Tests match exact boxed types, so sbyte, ushort, uint, ulong, float or double
				// reach the exception; a boxed byte 5 becomes tag TinyInt followed by one byte.
				if( value is byte )
				{
					m_typeFormatter.SerializeTo( MultiNumberTypes.TinyInt, writer );
					writer.Write( (byte)value );
				}
				else if( value is short )
				{
					m_typeFormatter.SerializeTo( MultiNumberTypes.SmallInt, writer );
					writer.Write( (short)value );
				}
				else if( value is int )
				{
					m_typeFormatter.SerializeTo( MultiNumberTypes.Int, writer );
					writer.Write( (int)value );
				}
				else if( value is long )
				{
					m_typeFormatter.SerializeTo( MultiNumberTypes.BigInt, writer );
					writer.Write( (long)value );
				}
				else if( value is decimal )
				{
					m_typeFormatter.SerializeTo( MultiNumberTypes.Decimal, writer );
					writer.Write( (decimal)value );
				}
				else if( value is SqlDecimal )
				{
					m_typeFormatter.SerializeTo( MultiNumberTypes.SqlDecimal, writer );
					SqlDecimalFormatter.Instance.SerializeTo( (SqlDecimal)value, writer );
				}
				else
					throw new System.ApplicationException( "Unknown sequence value type" );
			}
			protected sealed override object ProtectedDeserializeFrom( 
				byte compatibility,
				BinaryReader reader
			)
			{
				// The compatibility byte is not consulted; only the tag decides how many bytes
				// follow.
				MultiNumberTypes type = m_typeFormatter.DeserializeFrom( reader );
				switch( type )
				{
					case MultiNumberTypes.TinyInt:
						return reader.ReadByte();
					case MultiNumberTypes.SmallInt:
						return reader.ReadInt16();
					case MultiNumberTypes.Int:
						return reader.ReadInt32();
					case MultiNumberTypes.BigInt:
						return reader.ReadInt64();
					case MultiNumberTypes.Decimal:
						return reader.ReadDecimal();
					case MultiNumberTypes.SqlDecimal:
						return SqlDecimalFormatter.Instance.DeserializeFrom( reader );
					default:
						throw new System.ApplicationException( "Unknown sequence value type" );
				}
			}
			/// <summary>
			/// Every value reports version 1, whatever its numeric type.
			/// </summary>
			protected sealed override byte GetCompatibilityVersion( object value )
			{
				return 1;
			}
			private readonly Formatter<MultiNumberTypes>  m_typeFormatter = Formatters.GetFormatter<MultiNumberTypes>();
		}
		protected ObjPropertyFormatters()
		{
		}
		public static readonly Formatter<object>		MultiNumber = new MultiNumberFormatter();
	}
}
