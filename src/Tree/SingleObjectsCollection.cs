/*
 * Holds a list of string-keyed search paths and stores it in a versioned binary form. Writing
 * always emits version 2, a plain list of paths. Reading version 1 converts an older list of
 * SingleObject entries and keeps only the paths of checked entries. Enumeration yields the stored
 * paths, while ToStrongTyped lazily yields each path's ToStrongTyped result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Shared.Serialization;

namespace Quest.Schema.Common.Interfaces.Tree
{
  [SerializableFormatter(typeof(Formatter))]
	public sealed class SingleObjectsCollection : IEnumerable<SearchLevels<string>>
	{
		private sealed class Formatter : CompatibilityByteClassFormatter<SingleObjectsCollection>
		{
			private readonly Formatter<List<SingleObject>> m_legacyListFormatter = Formatters.GetFormatter<List<SingleObject>>();
			private readonly Formatter<List<SearchLevels<string>>> m_listFormatter = Formatters.GetFormatter<List<SearchLevels<string>>>();

			protected override void ProtectedSerializeTo(SingleObjectsCollection value, BinaryWriter writer)
			{
				m_listFormatter.SerializeTo(value.m_list, writer);
			}

			protected override SingleObjectsCollection ProtectedDeserializeFrom(byte compatibility, BinaryReader reader)
			{
				List<SearchLevels<string>> list = null;
				if (compatibility == 1)
				{
					List<SingleObject> legacyList = m_legacyListFormatter.DeserializeFrom(reader);
					// Sized for all legacy entries even though unchecked ones are dropped. For
					// example, 5 entries with 2 checked give a list of 2.
					list = new List<SearchLevels<string>>(legacyList.Count);
					foreach (SingleObject entry in legacyList)
					{
						if (entry.Checked)
						{
							list.Add(entry.Obj);
						}
					}
				}
				else
				{
					// Any version other than 1, including the current 2, is read as the plain
					// list.
					list = m_listFormatter.DeserializeFrom(reader);
				}
				return new SingleObjectsCollection(list);
			}

			protected override byte GetCompatibilityVersion(SingleObjectsCollection value)
			{
				return 2;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly List<SearchLevels<string>> m_list;

		public SingleObjectsCollection()
			: this(new List<SearchLevels<string>>())
		{
		}

		public SingleObjectsCollection(int capacity, IEnumerable<ISearchLevelsDecorator<string>> levelsCollection)
		{
			if (levelsCollection == null)
			{
				throw new ArgumentNullException("levelsCollection");
			}
			// Capacity only presizes the list; it does not limit how many decorators are added.
			m_list = new List<SearchLevels<string>>(capacity);
			foreach (ISearchLevelsDecorator<string> decorator in levelsCollection)
			{
				m_list.Add(decorator.Levels);
			}
		}

		public SingleObjectsCollection(List<SearchLevels<string>> list)
		{
			if (list == null)
			{
				throw new ArgumentNullException("list");
			}
			// The given list is kept rather than copied, so later changes made through it show up
			// in this collection.
			m_list = list;
		}

		public int Count
		{
			[DebuggerStepThrough]
			get
			{
				return m_list.Count;
			}
		}

		internal List<SearchLevels<string>> List
		{
			[DebuggerStepThrough]
			get
			{
				// Returns the live backing list, so code in the same assembly can change the
				// collection's contents through it.
				return m_list;
			}
		}

		public IEnumerable<SearchLevels<string>> ToStrongTyped()
		{
			foreach (SearchLevels<string> levels in m_list)
			{
				yield return levels.ToStrongTyped();
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public IEnumerator<SearchLevels<string>> GetEnumerator()
		{
			return m_list.GetEnumerator();
		}
	}
}
