using System;
using System.Collections;
using System.Collections.Generic;

namespace Quest.Schema.Common.Interfaces.Actions.Records
{
	/// <summary>
	/// Display rows of actions in the order they were given.
	/// </summary>
	[Serializable]
	public sealed class ActionRecordCollection : IEnumerable<ActionRecord>
	{
		private readonly List<ActionRecord> m_list;

		public ActionRecordCollection(IEnumerable<ActionRecord> records)
		{
			m_list = new List<ActionRecord>(records);
		}

		public IEnumerator<ActionRecord> GetEnumerator()
		{
			return m_list.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
