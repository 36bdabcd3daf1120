/*
 * Abstract base for an ordered path of search levels whose concrete form is chosen by the Type
 * tag. Serialization writes that tag first and then hands the object to the formatter for the
 * matching concrete class; reading repeats the same steps in the same order. Static resolvers,
 * shared across the whole process, turn type indexes and begin-tree-level bytes into display text.
 * Until they are replaced, they print the plain invariant-culture number.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using Quest.Shared.Memorizing;
using Quest.Shared.Serialization;

namespace Quest.Schema.Common.Interfaces.Tree.Search
{
	[Serializable]
	[SerializableFormatter(typeof(Formatter))]
	public abstract class SearchLevels : SearchLevelsBase, IEnumerable
	{
		public sealed class Formatter : Formatter<SearchLevels>
		{
			private readonly Formatter<SearchLevelsTypes> m_typeFormatter;

			private readonly ObjectCache<SearchLevelsTypes, Formatter<SearchLevels>> m_formatterCache;

			/// <summary>
			/// Maps each tag to its concrete class's formatter. A tag other than Id, Name or
			/// DirectLink throws, whether writing or reading.
			/// </summary>
			private static Formatter<SearchLevels> GetFormatter(SearchLevelsTypes value)
			{
				switch (value)
				{
					case SearchLevelsTypes.Id:
						return Formatters.GetAndConvert<SearchLevels<int>, SearchLevels>();
					case SearchLevelsTypes.Name:
						return Formatters.GetAndConvert<SearchLevels<string>, SearchLevels>();
					case SearchLevelsTypes.DirectLink:
						return Formatters.GetAndConvert<SearchLink, SearchLevels>();
					default:
						throw new ApplicationException("Can't find script storage formatter");
				}
			}

			public Formatter()
			{
				m_typeFormatter = Formatters.GetFormatter<SearchLevelsTypes>();
				// Per-tag formatters are fetched through ObjectCache, which is given GetFormatter
				// to produce entries.
				m_formatterCache = new ObjectCache<SearchLevelsTypes, Formatter<SearchLevels>>(GetFormatter);
			}

			public override void SerializeTo(SearchLevels value, BinaryWriter writer)
			{
				m_typeFormatter.SerializeTo(value.Type, writer);
				// Type is read twice here, so it must return the same tag both times or the stored
				// tag and payload will disagree.
				m_formatterCache.GetValue(value.Type).SerializeTo(value, writer);
			}

			public override SearchLevels DeserializeFrom(BinaryReader reader)
			{
				SearchLevelsTypes type = m_typeFormatter.DeserializeFrom(reader);
				return m_formatterCache.GetValue(type).DeserializeFrom(reader);
			}
		}

		public abstract int LastLevelTypeIndex { get; }

		public virtual int LastLevelStrongTypeIndex
		{
			[DebuggerStepThrough]
			get
			{
				// Masks the last level's type index the same way SearchLevel.StrongTypeIndex does.
				return LastLevelTypeIndex & 0x7FFFC000;
			}
		}

		public abstract SearchLevelsTypes Type { get; }

    private static Func<int, string> ms_typeNameResolver = (i) => i.ToString(CultureInfo.InvariantCulture);
    
    private static Func<byte, string> ms_beginTreeLevelResolver = (i) => i.ToString(CultureInfo.InvariantCulture);

    public static void SetTypeNameResolver(Func<int, string> value)
		{
			// Passing null restores the default number-printing resolver instead of storing a null
			// delegate.
			ms_typeNameResolver = value ?? (i => i.ToString(CultureInfo.InvariantCulture));
		}

		public static string ResolveTypeIndex(int index)
		{
			return ms_typeNameResolver(index);
		}

    public static void SetBeginTreeLevelResolver(Func<byte, string> value)
		{
			ms_beginTreeLevelResolver = value ?? (i => i.ToString(CultureInfo.InvariantCulture));
		}

		public static string ResolveBeginTreeLevel(byte index)
		{
			return ms_beginTreeLevelResolver(index);
		}

		protected SearchLevels(byte beginTreeLevel) : base (beginTreeLevel) { }

		protected SearchLevels() { }

		public abstract void RemoveFirstLevel(bool incrementTreeLevel);

		public abstract void RemoveLastLevel();

		public abstract void RemoveAt(int levelIndex);

		public abstract SearchLevels GetParentLevelsCopy();

		public abstract int GetLevelTypeIndex(int index);

		public abstract void ChangeLastLevelTypeIndex(int typeIndex);

		public abstract IEnumerator GetEnumerator();

		public abstract bool EqualsByStrongType(SearchLevels obj);

		public abstract SearchLevels GetStrongTypedCopy();
	}
}
