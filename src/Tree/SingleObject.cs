using System;
using System.Diagnostics;
using System.IO;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Shared.Serialization;

namespace Quest.Schema.Common.Interfaces.Tree
{
	/// <summary>
	/// Entry of the older single object list: a path with a checked flag. Only read from old
	/// streams (SingleObjectsCollection version 1).
	/// </summary>
	[Serializable]
	[SerializableFormatter(typeof(Formatter))]
	public sealed class SingleObject
	{
		/// <summary>
		/// Writes the checked flag and then the path.
		/// </summary>
		private sealed class Formatter : ClassFormatter<SingleObject>
		{
			private readonly Formatter<SearchLevels<string>> m_levelsFormatter = Formatters.GetFormatter<SearchLevels<string>>();

			protected override void SerializeNotNullTo(SingleObject value, BinaryWriter writer)
			{
				writer.Write(value.m_checked);
				m_levelsFormatter.SerializeTo(value.m_obj, writer);
			}

			protected override SingleObject DeserializeNotNullFrom(BinaryReader reader)
			{
				bool isChecked = reader.ReadBoolean();
				SearchLevels<string> obj = m_levelsFormatter.DeserializeFrom(reader);
				return new SingleObject(obj, isChecked);
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly SearchLevels<string> m_obj;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly bool m_checked;

		public SingleObject(SearchLevels<string> obj, bool isChecked)
		{
			m_obj = obj;
			m_checked = isChecked;
		}

		public SearchLevels<string> Obj
		{
			[DebuggerStepThrough]
			get { return m_obj; }
		}

		public bool Checked
		{
			[DebuggerStepThrough]
			get { return m_checked; }
		}
	}
}
