using System;
using System.Diagnostics;
using System.IO;
using Quest.Shared.Serialization;

namespace Quest.Schema.Common.Interfaces.Actions.Contents
{
	/// <summary>
	/// Content of a conditional action: the text of its condition.
	/// </summary>
	[Serializable]
	[SerializableFormatter(typeof(Formatter))]
	public class IfActionContent : ActionContent
	{
		private sealed class Formatter : FormatterBase<IfActionContent>
		{
		}

		private static readonly Formatter<string> ms_stringFormatter = Formatters.GetFormatter<string>();

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string m_condition;

		public string Condition
		{
			[DebuggerStepThrough]
			get { return m_condition; }
			set { m_condition = value; }
		}

		public override string GetDiagnosticString()
		{
			return m_condition;
		}

		protected override void Serialize(BinaryWriter writer)
		{
			base.Serialize(writer);
			ms_stringFormatter.SerializeTo(m_condition, writer);
		}

		protected override void Deserialize(BinaryReader reader)
		{
			base.Deserialize(reader);
			m_condition = ms_stringFormatter.DeserializeFrom(reader);
		}
	}
}
