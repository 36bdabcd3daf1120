using System;
using System.Diagnostics;
using System.IO;
using Quest.Shared.Serialization;

namespace Quest.Schema.Common.Interfaces
{
	/// <summary>
	/// Inclusive range of allowed values, carried by messages about a value out of range.
	/// </summary>
	[Serializable]
	[SerializableFormatter(typeof(Formatter))]
	public sealed class Range
	{
		/// <summary>
		/// Writes the minimum and then the maximum as decimals.
		/// </summary>
		private sealed class Formatter : ClassFormatter<Range>
		{
			protected override void SerializeNotNullTo(Range value, BinaryWriter writer)
			{
				writer.Write(value.m_minimum);
				writer.Write(value.m_maximum);
			}

			protected override Range DeserializeNotNullFrom(BinaryReader reader)
			{
				decimal minimum = reader.ReadDecimal();
				decimal maximum = reader.ReadDecimal();
				return new Range(minimum, maximum);
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly decimal m_minimum;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly decimal m_maximum;

		public Range(decimal minimum, decimal maximum)
		{
			m_minimum = minimum;
			m_maximum = maximum;
		}

		public decimal Minimum
		{
			[DebuggerStepThrough]
			get { return m_minimum; }
		}

		public decimal Maximum
		{
			[DebuggerStepThrough]
			get { return m_maximum; }
		}
	}
}
