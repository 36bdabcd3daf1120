using System;
using System.Diagnostics;
using System.Linq;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Shared.Cloning;
using Quest.Shared.Collections;
using Quest.Shared.Diagnostics;
using Quest.Shared.Serialization;
using Quest.Shared.Utils;

namespace Quest.Schema.Common.Interfaces.Snapshot
{
	/// <summary>
	/// Give description how to do granular loading.
	/// </summary>
	[SerializableFormatter(typeof(Formatter))]
	public sealed class GranularLoadSearchObj : IEquatable<GranularLoadSearchObj>
	{
		/// <summary>
		/// What to search for in the tree. This property exists to keep dependency from SearchLevels class and only allow his subtypes for serialization. It is defined as readonly
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly SearchLevels m_levels;

		/// <summary>
		/// What to search for in the vocab. This property exists to keep dependency from NameTypes class. It is defined as readonly
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly NameTypes[] m_types;

		/// <summary>
		/// Creates a new instance of <see cref="GranularLoadSearchObj"/> with specified values.
		/// </summary>
		/// <param name="levels">What to search for in the tree.</param>
		/// <param name="types">What to search for in the vocab.</param>
		public GranularLoadSearchObj(SearchLevels levels, NameTypes[] types)
		{
			m_levels = levels;
			m_types = types;
		}

		/// <summary>
		/// Creates a new instance of <see cref="GranularLoadSearchObj"/> from another one.
		/// </summary>
		/// <param name="original">Original object.</param>
		private GranularLoadSearchObj(GranularLoadSearchObj original) : this((SearchLevels)((ICloneable)original.m_levels).Clone(), original.m_types != null ? original.m_types.ToArray() : null)
		{
		}

		/// <summary>
		/// Indicates that we have only levels search criteria.
		/// </summary>
		public bool IsNameSearch
		{
			[DebuggerStepThrough]
			get { return m_levels is SearchLevels<string>; }
		}

		/// <summary>
		/// What to search for in the tree.
		/// </summary>
		public SearchLevels Levels
		{
			[DebuggerStepThrough]
			get { return m_levels; }
		}

		/// <summary>
		/// What to search for in the vocab.
		/// </summary>
		public NameTypes[] Types
		{
			[DebuggerStepThrough]
			get { return m_types; }
		}

		/// <summary>
		/// Creates a clone of this object.
		/// </summary>
		public GranularLoadSearchObj Clone()
		{
			return new GranularLoadSearchObj(this);
		}

		/// <summary>
		/// Indicates whether the current object is equal to another object of the same type.
		/// </summary>
		/// <returns>
		/// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
		/// </returns>
		/// <param name="other">An object to compare with this object.</param>
		public bool Equals(GranularLoadSearchObj other)
		{
			if(other == null)
				return false;
			if(ReferenceEquals(this, other))
				return true;
			// Types are compared item by item, so arrays with the same contents in the same order
			// count as equal even when they are different instances.
			return Equals(other.m_levels, m_levels) && CollectionHelper.EqualsByItems(m_types, other.m_types);
		}

		/// <summary>
		/// Indicates whether this instance and a specified object are equal.
		/// </summary>
		/// <returns>
		/// true if <paramref name="obj"/> and this instance are the same type and represent the same value; otherwise, false.
		/// </returns>
		/// <param name="obj">Another object to compare to.</param>
		/// <filterpriority>2</filterpriority>
		public override bool Equals(object obj)
		{
			if(obj == null)
				return false;
			if(ReferenceEquals(this, obj))
				return true;
			// The exact type is compared, not "is". The class is sealed, so this only filters out
			// foreign types.
			if(obj.GetType() != typeof (GranularLoadSearchObj))
				return false;
			return Equals((GranularLoadSearchObj) obj);
		}

		/// <summary>
		/// Returns the hash code for this instance.
		/// </summary>
		/// <returns>
		/// A 32-bit signed integer that is the hash code for this instance.
		/// </returns>
		/// <filterpriority>2</filterpriority>
		public override int GetHashCode()
		{
			int typesHash = 0;
			if(m_types != null)
				foreach(var type in m_types)
					typesHash = (typesHash*31) ^ type.GetHashCode();
			return ((m_levels != null ? m_levels.GetHashCode() : 0)*397) ^ typesHash;
		}

		/// <summary>
		/// Gets string description.
		/// </summary>
		public override string ToString()
		{
			if(m_types != null)
				return string.Format("Levels: {0}, Types: {1}", m_levels, StringHelper.CombineWithDelimiter(",", m_types));
			// With m_types null, this throws if m_levels is also null.
			return m_levels.ToString();
		}

		/// <summary>
		/// Formatter class for <see cref="GranularLoadSearchObj"/>.
		/// </summary>
		private sealed class Formatter : CompatibilityByteClassFormatter<GranularLoadSearchObj>
		{
			/// <summary>
			/// Formatter for levels.
			/// </summary>
			private readonly Formatter<SearchLevels> m_levelsFormatter = Formatters.GetFormatter<SearchLevels>();

			/// <summary>
			/// Formatter for types.
			/// </summary>
			private readonly Formatter<NameTypes[]> m_nameTypeFormatter = Formatters.GetFormatter<NameTypes[]>();

			/// <summary>
			/// Actually serializes a value.
			/// </summary>
			protected override void ProtectedSerializeTo(GranularLoadSearchObj value, System.IO.BinaryWriter writer)
			{
				// The write order must match the read order in ProtectedDeserializeFrom: levels
				// first, then types.
				m_levelsFormatter.SerializeTo(value.m_levels, writer);
				m_nameTypeFormatter.SerializeTo(value.m_types, writer);
			}

			/// <summary>
			/// Actually deserializes the value.
			/// </summary>
			protected override GranularLoadSearchObj ProtectedDeserializeFrom(byte compatibility, System.IO.BinaryReader reader)
			{
				// The compatibility byte is ignored, because only version 1 exists. A new version
				// needs a branch here.
				var levels = m_levelsFormatter.DeserializeFrom(reader);
				var types = m_nameTypeFormatter.DeserializeFrom(reader);

				return new GranularLoadSearchObj(levels, types);
			}

			/// <summary>
			/// Gets compatibility version to use to serialize.
			/// </summary>
			protected override byte GetCompatibilityVersion(GranularLoadSearchObj value)
			{
				return 1;
			}
		}
	}
}
