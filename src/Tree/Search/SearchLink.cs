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
	/// Path to a tree object whose levels are direct links (link id and type index) instead of
	/// indexes. Compared by value.
	/// </summary>
	[Serializable]
	[SerializableFormatter(typeof(SearchLink.Formatter))]
	public sealed class SearchLink : SearchLevels, IEnumerable<DirectLink>, IEquatable<SearchLink>, ICloneable
	{
		/// <summary>
		/// Writes the begin tree level and then the list of links; the compatibility byte is 1.
		/// </summary>
		private new sealed class Formatter : CompatibilityByteClassFormatter<SearchLink>
		{
			private readonly Formatter<List<DirectLink>> m_linksFormatter = Formatters.GetFormatter<List<DirectLink>>();

			protected override void ProtectedSerializeTo(SearchLink value, BinaryWriter writer)
			{
				writer.Write(value.BeginTreeLevel);
				m_linksFormatter.SerializeTo(value.m_links, writer);
			}

			protected override SearchLink ProtectedDeserializeFrom(byte compatibility, BinaryReader reader)
			{
				byte beginTreeLevel = reader.ReadByte();
				List<DirectLink> links = m_linksFormatter.DeserializeFrom(reader);
				return new SearchLink(beginTreeLevel, links);
			}

			protected override byte GetCompatibilityVersion(SearchLink value)
			{
				return 1;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly List<DirectLink> m_links;

		public SearchLink(byte beginTreeLevel, params DirectLink[] links)
			: base(beginTreeLevel)
		{
			m_links = new List<DirectLink>(links);
		}

		private SearchLink(byte beginTreeLevel, List<DirectLink> links)
			: base(beginTreeLevel)
		{
			m_links = links;
		}

		public override SearchLevelsTypes Type
		{
			[DebuggerStepThrough]
			get { return SearchLevelsTypes.DirectLink; }
		}

		public DirectLink LastLevel
		{
			[DebuggerStepThrough]
			get { return m_links[m_links.Count - 1]; }
		}

		public override int LastLevelTypeIndex
		{
			[DebuggerStepThrough]
			get { return LastLevel.TypeIndex; }
		}

		/// <summary>
		/// Removes the top link; with incrementTreeLevel the path then begins one tree level lower.
		/// </summary>
		public override void RemoveFirstLevel(bool incrementTreeLevel)
		{
			m_links.RemoveAt(0);
			if (incrementTreeLevel)
			{
				BeginTreeLevel++;
			}
		}

		public override void RemoveLastLevel()
		{
			m_links.RemoveAt(m_links.Count - 1);
		}

		public override void RemoveAt(int levelIndex)
		{
			m_links.RemoveAt(levelIndex);
		}

		/// <summary>
		/// Copy of the path without its last link: the path of the parent object.
		/// </summary>
		public override SearchLevels GetParentLevelsCopy()
		{
			return new SearchLink(BeginTreeLevel, m_links.GetRange(0, m_links.Count - 1));
		}

		public override int GetLevelTypeIndex(int index)
		{
			return m_links[index].TypeIndex;
		}

		public override void ChangeLastLevelTypeIndex(int typeIndex)
		{
			m_links[m_links.Count - 1] = new DirectLink(LastLevel.LinkId, typeIndex);
		}

		public override IEnumerator GetEnumerator()
		{
			return m_links.GetEnumerator();
		}

		IEnumerator<DirectLink> IEnumerable<DirectLink>.GetEnumerator()
		{
			return m_links.GetEnumerator();
		}

		public SearchLink Clone()
		{
			return new SearchLink(BeginTreeLevel, new List<DirectLink>(m_links));
		}

		object ICloneable.Clone()
		{
			return Clone();
		}

		/// <summary>
		/// Copy whose every link keeps only the strong-type bits of its type index.
		/// </summary>
		public SearchLink ToStrongTyped()
		{
			List<DirectLink> links = new List<DirectLink>(m_links.Count);
			foreach (DirectLink link in m_links)
			{
				links.Add(new DirectLink(link.LinkId, link.StrongTypeIndex));
			}
			return new SearchLink(BeginTreeLevel, links);
		}

		public override SearchLevels GetStrongTypedCopy()
		{
			return ToStrongTyped();
		}

		/// <summary>
		/// Same begin tree level and links equal by link id and strong type.
		/// </summary>
		public override bool EqualsByStrongType(SearchLevels obj)
		{
			SearchLink other = obj as SearchLink;
			if (other == null || other.BeginTreeLevel != BeginTreeLevel || other.m_links.Count != m_links.Count)
			{
				return false;
			}
			for (int i = 0; i < m_links.Count; i++)
			{
				if (m_links[i].LinkId != other.m_links[i].LinkId || m_links[i].StrongTypeIndex != other.m_links[i].StrongTypeIndex)
				{
					return false;
				}
			}
			return true;
		}

		public bool Equals(SearchLink other)
		{
			if (object.ReferenceEquals(this, other))
			{
				return true;
			}
			if (other == null || other.BeginTreeLevel != BeginTreeLevel || other.m_links.Count != m_links.Count)
			{
				return false;
			}
			for (int i = 0; i < m_links.Count; i++)
			{
				if (m_links[i] != other.m_links[i])
				{
					return false;
				}
			}
			return true;
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as SearchLink);
		}

		public override int GetHashCode()
		{
			int hash = BeginTreeLevel;
			foreach (DirectLink link in m_links)
			{
				hash = (hash * 397) ^ link.GetHashCode();
			}
			return hash;
		}

		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			builder.AppendFormat("begin=\"{0}\"", ResolveBeginTreeLevel(BeginTreeLevel));
			foreach (DirectLink link in m_links)
			{
				builder.AppendFormat(" {{link=\"{0}\" type=\"{1}\"}}", link.LinkId, ResolveTypeIndex(link.TypeIndex));
			}
			return builder.ToString();
		}
	}
}
