/*
 * Represents one level of a search path: an index value of type T paired with an int type index.
 * Levels can be compared on the exact type index or on its masked strong form. The nested
 * formatter writes the index through the formatter registered for T, then the type index, and tags
 * the record with compatibility version 1. Strong-type comparison and StrongTypeCopy let callers
 * treat levels whose type indexes differ only in masked-out bits as the same.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Quest.Shared;
using Quest.Shared.Serialization;

namespace Quest.Schema.Common.Interfaces.Tree.Search
{
	[Serializable]
	[SerializableFormatter(typeof(SearchLevel<>.Formatter))]
	public sealed class SearchLevel<T> : IEquatable<SearchLevel<T>>
		where T : IEquatable<T>
	{
		public sealed class Formatter : CompatibilityByteClassFormatter<SearchLevel<T>>
		{
			private static readonly Formatter<T> ms_indexFormatter;

			/// <summary>
			/// Runs once per T. If no formatter is registered for T, the throw surfaces as a type
			/// initialization failure the first time this formatter is used.
			/// </summary>
			static Formatter()
			{
				ms_indexFormatter = Formatters.GetFormatter<T>();
				if (ms_indexFormatter == null)
				{
					throw new ApplicationException("Formatter is null");
				}
			}

			protected override void ProtectedSerializeTo(SearchLevel<T> value, BinaryWriter writer)
			{
				ms_indexFormatter.SerializeTo(value.Index, writer);
				writer.Write(value.TypeIndex);
			}

			protected override SearchLevel<T> ProtectedDeserializeFrom(byte compatibility, BinaryReader reader)
			{
				// The compatibility byte is not consulted, so every stored version is read with
				// this same layout.
				T index = ms_indexFormatter.DeserializeFrom(reader);
				int typeIndex = reader.ReadInt32();
				return new SearchLevel<T>(index, typeIndex);
			}

			protected override byte GetCompatibilityVersion(SearchLevel<T> value)
			{
				return 1;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int m_typeIndex;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly T m_index;

		public SearchLevel(T index, int typeIndex)
		{
			m_index = index;
			m_typeIndex = typeIndex;
		}

		public bool IsDefaultIndex
		{
			[DebuggerStepThrough]
			get
			{
				// For a value-type T this is never true, because a value-type index is never null.
				return m_index == null;
			}
		}

		public T Index
		{
			[DebuggerStepThrough]
			get
			{
				return m_index;
			}
		}

		public int TypeIndex
		{
			[DebuggerStepThrough]
			get
			{
				return m_typeIndex;
			}
		}

		public int StrongTypeIndex
		{
			[DebuggerStepThrough]
			get
			{
				return m_typeIndex & 0x7FFFC000;
			}
		}

		public override string ToString()
		{
			return string.Format("name=\"{0}\" type=\"{1}\"", Index, SearchLevels.ResolveTypeIndex(m_typeIndex));
		}

		public bool Equals(SearchLevel<T> other)
		{
			if (other == null || !SearchLevel<T>.Equals(Index, other.Index) || !TypeIndex.Equals(other.m_typeIndex))
			{
				return false;
			}
			return true;
		}

		public bool EqualsByStrongType(SearchLevel<T> other)
		{
			// Works like Equals but compares type indexes after masking. So 0xC005 and 0xC001
			// match, while 0x4000 and 0xC000 do not.
			if (other == null || !SearchLevel<T>.Equals(Index, other.Index) || !StrongTypeIndex.Equals(other.StrongTypeIndex))
			{
				return false;
			}
			return true;
		}

		public bool EqualsByStrongType(SearchLevel<T> other, IEqualityComparer<T> comparer)
		{
			if (other == null || !comparer.Equals(Index, other.Index) || !StrongTypeIndex.Equals(other.StrongTypeIndex))
			{
				return false;
			}
			return true;
		}

		public static bool Equals(T one, T other)
		{
			// This check covers the case where both are null. When only one is null, Equals is
			// called on the non-null side, so no null dereference occurs.
			if (object.ReferenceEquals(one, other))
			{
				return true;
			}
			if (one != null)
			{
				return one.Equals(other);
			}
			return other.Equals(one);
		}

		public override bool Equals(object obj)
		{
			if (object.ReferenceEquals(this, obj))
			{
				return true;
			}
			return Equals(obj as SearchLevel<T>);
		}

		/// <summary>
		/// Built from Index only, so levels whose types differ can still share a hash code; a null
		/// Index gives 0.
		/// </summary>
		public override int GetHashCode()
		{
			return Index == null ? 0 : Index.GetHashCode();
		}

		public bool Equals(SearchLevel<T> other, IEqualityComparer<T> comparer)
		{
			if (other == null || !comparer.Equals(Index, other.Index) || !TypeIndex.Equals(other.m_typeIndex))
			{
				return false;
			}
			return true;
		}

		public SearchLevel<T> StrongTypeCopy()
		{
			return new SearchLevel<T>(Index, StrongTypeIndex);
		}

		public int GetHashCode(IEqualityComparer<T> comparer)
		{
			return comparer.GetHashCode(Index);
		}
	}
}
