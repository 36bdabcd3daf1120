using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using Quest.Shared.Serialization;

namespace Quest.Schema.Common.Interfaces.Tree.Search
{
	/// <summary>
	/// Path to a tree object: one level per step from BeginTreeLevel down to the object, each
	/// naming its step by an index of type T and a type index. Compared by value, so it can serve
	/// as a dictionary key while it is not changed.
	/// </summary>
	[Serializable]
	[SerializableFormatter(typeof(SearchLevels<>.Formatter))]
	public sealed class SearchLevels<T> : SearchLevels, IEnumerable<SearchLevel<T>>, IEquatable<SearchLevels<T>>, ICloneable
		where T : IEquatable<T>
	{
		/// <summary>
		/// Writes the begin tree level and then the list of levels; the compatibility byte is 1.
		/// </summary>
		private new sealed class Formatter : CompatibilityByteClassFormatter<SearchLevels<T>>
		{
			private readonly Formatter<List<SearchLevel<T>>> m_levelsFormatter = Formatters.GetFormatter<List<SearchLevel<T>>>();

			protected override void ProtectedSerializeTo(SearchLevels<T> value, BinaryWriter writer)
			{
				writer.Write(value.BeginTreeLevel);
				m_levelsFormatter.SerializeTo(value.m_levels, writer);
			}

			protected override SearchLevels<T> ProtectedDeserializeFrom(byte compatibility, BinaryReader reader)
			{
				byte beginTreeLevel = reader.ReadByte();
				List<SearchLevel<T>> levels = m_levelsFormatter.DeserializeFrom(reader);
				return new SearchLevels<T>(beginTreeLevel, levels);
			}

			protected override byte GetCompatibilityVersion(SearchLevels<T> value)
			{
				return 1;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly List<SearchLevel<T>> m_levels;

		public SearchLevels(byte beginTreeLevel, params SearchLevel<T>[] levels)
			: base(beginTreeLevel)
		{
			m_levels = new List<SearchLevel<T>>(levels);
		}

		private SearchLevels(byte beginTreeLevel, List<SearchLevel<T>> levels)
			: base(beginTreeLevel)
		{
			m_levels = levels;
		}

		/// <summary>
		/// Name for string paths, Id for int paths; other index types have no kind.
		/// </summary>
		public override SearchLevelsTypes Type
		{
			get
			{
				if (typeof(T) == typeof(string))
				{
					return SearchLevelsTypes.Name;
				}
				if (typeof(T) == typeof(int))
				{
					return SearchLevelsTypes.Id;
				}
				throw new ApplicationException(string.Format("No search levels type for index type {0}.", typeof(T)));
			}
		}

		public int Count
		{
			[DebuggerStepThrough]
			get { return m_levels.Count; }
		}

		public SearchLevel<T> this[int index]
		{
			[DebuggerStepThrough]
			get { return m_levels[index]; }
		}

		public SearchLevel<T> LastLevel
		{
			[DebuggerStepThrough]
			get { return m_levels[m_levels.Count - 1]; }
		}

		public override int LastLevelTypeIndex
		{
			[DebuggerStepThrough]
			get { return LastLevel.TypeIndex; }
		}

		/// <summary>
		/// Removes the top level; with incrementTreeLevel the path then begins one tree level
		/// lower.
		/// </summary>
		public override void RemoveFirstLevel(bool incrementTreeLevel)
		{
			m_levels.RemoveAt(0);
			if (incrementTreeLevel)
			{
				BeginTreeLevel++;
			}
		}

		public override void RemoveLastLevel()
		{
			m_levels.RemoveAt(m_levels.Count - 1);
		}

		public override void RemoveAt(int levelIndex)
		{
			m_levels.RemoveAt(levelIndex);
		}

		/// <summary>
		/// Copy of the path without its last level: the path of the parent object.
		/// </summary>
		public override SearchLevels GetParentLevelsCopy()
		{
			return new SearchLevels<T>(BeginTreeLevel, m_levels.GetRange(0, m_levels.Count - 1));
		}

		public override int GetLevelTypeIndex(int index)
		{
			return m_levels[index].TypeIndex;
		}

		public override void ChangeLastLevelTypeIndex(int typeIndex)
		{
			m_levels[m_levels.Count - 1] = new SearchLevel<T>(LastLevel.Index, typeIndex);
		}

		public override IEnumerator GetEnumerator()
		{
			return m_levels.GetEnumerator();
		}

		IEnumerator<SearchLevel<T>> IEnumerable<SearchLevel<T>>.GetEnumerator()
		{
			return m_levels.GetEnumerator();
		}

		/// <summary>
		/// Levels are immutable, so copying the list gives an independent path.
		/// </summary>
		public SearchLevels<T> Clone()
		{
			return new SearchLevels<T>(BeginTreeLevel, new List<SearchLevel<T>>(m_levels));
		}

		object ICloneable.Clone()
		{
			return Clone();
		}

		/// <summary>
		/// Copy whose every level keeps only the strong-type bits of its type index.
		/// </summary>
		public SearchLevels<T> ToStrongTyped()
		{
			List<SearchLevel<T>> levels = new List<SearchLevel<T>>(m_levels.Count);
			foreach (SearchLevel<T> level in m_levels)
			{
				levels.Add(level.StrongTypeCopy());
			}
			return new SearchLevels<T>(BeginTreeLevel, levels);
		}

		public override SearchLevels GetStrongTypedCopy()
		{
			return ToStrongTyped();
		}

		/// <summary>
		/// Same begin tree level and levels equal by index and strong type.
		/// </summary>
		public override bool EqualsByStrongType(SearchLevels obj)
		{
			SearchLevels<T> other = obj as SearchLevels<T>;
			if (other == null || other.BeginTreeLevel != BeginTreeLevel || other.m_levels.Count != m_levels.Count)
			{
				return false;
			}
			for (int i = 0; i < m_levels.Count; i++)
			{
				if (!m_levels[i].EqualsByStrongType(other.m_levels[i]))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Same begin tree level and levels equal by index and full type index.
		/// </summary>
		public bool Equals(SearchLevels<T> other)
		{
			if (object.ReferenceEquals(this, other))
			{
				return true;
			}
			if (other == null || other.BeginTreeLevel != BeginTreeLevel || other.m_levels.Count != m_levels.Count)
			{
				return false;
			}
			for (int i = 0; i < m_levels.Count; i++)
			{
				if (!m_levels[i].Equals(other.m_levels[i]))
				{
					return false;
				}
			}
			return true;
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as SearchLevels<T>);
		}

		public override int GetHashCode()
		{
			int hash = BeginTreeLevel;
			foreach (SearchLevel<T> level in m_levels)
			{
				hash = (hash * 397) ^ level.GetHashCode();
			}
			return hash;
		}

		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			builder.AppendFormat("begin=\"{0}\"", ResolveBeginTreeLevel(BeginTreeLevel));
			foreach (SearchLevel<T> level in m_levels)
			{
				builder.Append(" {").Append(level).Append('}');
			}
			return builder.ToString();
		}
	}
}
