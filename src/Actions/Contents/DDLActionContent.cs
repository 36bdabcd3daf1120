using System;
using System.Diagnostics;
using System.IO;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Shared.Serialization;

namespace Quest.Schema.Common.Interfaces.Actions.Contents
{
	/// <summary>
	/// Content of an action on a schema object, given by the object's search levels.
	/// </summary>
	[Serializable]
	[SerializableFormatter(typeof(Formatter))]
	public class DDLActionContent : ActionContent
	{
		private sealed class Formatter : FormatterBase<DDLActionContent>
		{
		}

		private static readonly Formatter<SearchLevels<string>> ms_objFormatter = Formatters.GetFormatter<SearchLevels<string>>();

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private SearchLevels<string> m_obj;

		/// <summary>
		/// Object of the action; null until it is set.
		/// </summary>
		public SearchLevels<string> Obj
		{
			[DebuggerStepThrough]
			get { return m_obj; }
		}

		internal void SetObj(SearchLevels<string> obj)
		{
			m_obj = obj;
		}

		/// <summary>
		/// The copy gets its own clone of the object.
		/// </summary>
		public override ActionContent Copy()
		{
			var copy = (DDLActionContent) base.Copy();
			copy.m_obj = m_obj == null ? null : m_obj.Clone();
			return copy;
		}

		public override string GetDiagnosticString()
		{
			return m_obj == null ? string.Empty : m_obj.ToString();
		}

		protected override void Serialize(BinaryWriter writer)
		{
			base.Serialize(writer);
			ms_objFormatter.SerializeTo(m_obj, writer);
		}

		protected override void Deserialize(BinaryReader reader)
		{
			base.Deserialize(reader);
			m_obj = ms_objFormatter.DeserializeFrom(reader);
		}
	}
}
