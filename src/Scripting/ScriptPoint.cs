using System;
using System.Diagnostics;
using System.IO;
using Quest.Shared.Serialization;

namespace Quest.Schema.Common.Interfaces.Scripting
{
	/// <summary>
	/// Position in a script: 1-based line and 0-based column. Empty (line 0) is no position.
	/// </summary>
	[Serializable]
	[SerializableFormatter(typeof(Formatter))]
	public struct ScriptPoint
	{
		/// <summary>
		/// Writes the line and then the column as Int32 values.
		/// </summary>
		private sealed class Formatter : Formatter<ScriptPoint>
		{
			public override void SerializeTo(ScriptPoint value, BinaryWriter writer)
			{
				writer.Write(value.m_line);
				writer.Write(value.m_column);
			}

			public override ScriptPoint DeserializeFrom(BinaryReader reader)
			{
				int line = reader.ReadInt32();
				int column = reader.ReadInt32();
				return new ScriptPoint(line, column);
			}
		}

		public static readonly ScriptPoint Empty;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int m_line;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int m_column;

		public ScriptPoint(int line, int column)
		{
			m_line = line;
			m_column = column;
		}

		public int Line
		{
			[DebuggerStepThrough]
			get { return m_line; }
		}

		public int Column
		{
			[DebuggerStepThrough]
			get { return m_column; }
		}
	}
}
