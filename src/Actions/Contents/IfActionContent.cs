using System;
using System.Diagnostics;
using Quest.Shared.Serialization;

namespace Quest.Schema.Common.Interfaces.Actions.Contents
{
	/// <summary>
	/// Content of a conditional action: the text of its condition.
	/// </summary>
	[Serializable]
	[SerializableFormatter(typeof(Formatter))]
	public class IfActionContent : TextActionContent
	{
		private sealed class Formatter : FormatterBase<IfActionContent>
		{
		}

		public string Condition
		{
			[DebuggerStepThrough]
			get { return Text; }
			set { Text = value; }
		}
	}
}
