using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Quest.Shared.Serialization;

namespace Quest.Schema.Common.Interfaces.Model.Pair.Single.Mapping
{
	/// <summary>
	/// Table mapping source values to target values, one row per source value.
	/// </summary>
	/// <typeparam name="T">Type of the mapped values</typeparam>
	[DebuggerDisplay("Count:{Count}")]
	[SerializableFormatter(typeof(MappingTable<>.Formatter))]
	public sealed class MappingTable<T> : IEnumerable<MappingRow<T>>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly Dictionary<T, MappingRow<T>> m_rows;

		public MappingTable()
		{
			m_rows = new Dictionary<T, MappingRow<T>>();
		}

		/// <summary> Количество строк </summary>
		public int Count
		{
			[DebuggerStepThrough] get { return m_rows.Count; }
		}

		/// <summary>
		/// Adds a row; a second row for the same source value throws.
		/// </summary>
		public void Add(MappingRow<T> row)
		{
			m_rows.Add(row.Source, row);
		}

		public IEnumerator<MappingRow<T>> GetEnumerator()
		{
			return m_rows.Values.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <summary>
		/// Writes the row count, then for each row source, target, state and the required flag.
		/// </summary>
		public sealed class Formatter : CompatibilityByteClassFormatter<MappingTable<T>>
		{
			private static readonly Formatter<T> ms_valueFormatter = Formatters.GetFormatter<T>();
			private static readonly Formatter<MappingRowStates> ms_stateFormatter = Formatters.GetFormatter<MappingRowStates>();

			protected override void ProtectedSerializeTo(MappingTable<T> value, BinaryWriter writer)
			{
				writer.Write(value.m_rows.Count);
				foreach (MappingRow<T> row in value.m_rows.Values)
				{
					ms_valueFormatter.SerializeTo(row.Source, writer);
					ms_valueFormatter.SerializeTo(row.Target, writer);
					ms_stateFormatter.SerializeTo(row.State, writer);
					writer.Write(row.IsRequired);
				}
			}

			protected override MappingTable<T> ProtectedDeserializeFrom(byte compatibility, BinaryReader reader)
			{
				MappingTable<T> result = new MappingTable<T>();
				int count = reader.ReadInt32();
				for (int i = 0; i < count; i++)
				{
					T source = ms_valueFormatter.DeserializeFrom(reader);
					T target = ms_valueFormatter.DeserializeFrom(reader);
					MappingRowStates state = ms_stateFormatter.DeserializeFrom(reader);
					bool isRequired = reader.ReadBoolean();

					MappingRow<T> row = new MappingRow<T>(source, target, isRequired);
					row.State = state;
					result.Add(row);
				}
				return result;
			}

			protected override byte GetCompatibilityVersion(MappingTable<T> value)
			{
				return 1;
			}
		}
	}

	/// <summary>
	/// One row of a <see cref="MappingTable{T}"/>.
	/// </summary>
	[DebuggerDisplay("{Source} -> {Target} State:{State}")]
	public sealed class MappingRow<T>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly T m_source;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly bool m_isRequired;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private T m_target;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private MappingRowStates m_state;

		/// <param name="source">Значение источника</param>
		/// <param name="target">Значение приемника</param>
		/// <param name="isRequired">Required rows are demanded by the models, the others are added by the user.</param>
		public MappingRow(T source, T target, bool isRequired)
		{
			m_source = source;
			m_target = target;
			m_isRequired = isRequired;
			m_state = MappingRowStates.None;
		}

		/// <summary> Значение источника </summary>
		public T Source
		{
			[DebuggerStepThrough] get { return m_source; }
		}

		/// <summary> Значение приемника </summary>
		public T Target
		{
			[DebuggerStepThrough] get { return m_target; }
			[DebuggerStepThrough] set { m_target = value; }
		}

		public MappingRowStates State
		{
			[DebuggerStepThrough] get { return m_state; }
			[DebuggerStepThrough] set { m_state = value; }
		}

		public bool IsRequired
		{
			[DebuggerStepThrough] get { return m_isRequired; }
		}
	}
}
