/*
 * Keeps model actions in a temporary file and holds only a map from action id to byte offset in
 * memory. Add writes each serialized action at the end of the written data and records where it
 * starts. GetEnumerator and TryGetPrimaryAction move the stream to read, and they set
 * m_positionChanged so the next Add seeks back to m_lastPosition before it writes. Ids come from
 * GetNextId, because Add rejects zero and any id not below m_nextIndex. Reorder swaps the
 * sequential file-order read for a seek per id in the given order.
 */
using System.Collections.Generic;
using System.IO;
using Quest.Shared;
using Quest.Shared.Dictionary;
using Quest.Shared.Serialization;
using System;
using System.Diagnostics;
using System.Linq;
namespace Quest.Schema.Common.Interfaces.Actions
{
	[Serializable]
	public sealed class ActionContainer : ActionContainerBase
	{
		readonly Formatter<ModelAction> m_actionFormatter;

		/// <summary>
		/// Action id to the byte offset where that action's serialized form starts.
		/// </summary>
		readonly Dictionary<int, long> m_collection;
		
		readonly Stream m_stream;
		readonly BinaryWriter m_writer;
		readonly BinaryReader m_reader;

		/// <summary>
		/// End of the written data, which is where the next Add writes.
		/// </summary>
		long m_lastPosition;
		/// <summary>
		/// Set by reads that move the stream, so Add knows it must seek back before writing.
		/// </summary>
		bool m_positionChanged;

		int m_nextIndex = BeginIndex;

		/// <summary>
		/// When set, enumeration follows these ids instead of file order.
		/// </summary>
		List<int> m_reorderedCollection = null;

		public ActionContainer(int beginIndex, ProviderPlatforms platform)
		{
			m_nextIndex = beginIndex;
			m_collection = new Dictionary<int, long>();
			// The file is deleted when the stream closes, and random access suits the per-offset
			// seeks.
			m_stream = new FileStream(Path.GetTempFileName(), FileMode.Create, FileAccess.ReadWrite, FileShare.None, 512, FileOptions.RandomAccess | FileOptions.DeleteOnClose);
			m_writer = new BinaryWriter(m_stream);
			m_reader = new BinaryReader(m_stream);
			m_lastPosition = 0;
			m_positionChanged = false;
			m_actionFormatter = new ModelAction.Formatter(platform);
		}

		/// <summary>
		/// Closing the stream also deletes the temp file; errors are swallowed because an exception
		/// escaping a finalizer would end the process.
		/// </summary>
		~ActionContainer()
		{
			try
			{
				if (m_stream != null)
				{
					m_stream.Close();
				}
			}
			catch
			{
			}
		}
		public long Add(ModelAction action)
		{
			// With m_nextIndex at 5, ids 1 to 4 pass, and 5 fails because GetNextId has not issued
			// it yet.
			if (action.Id == 0 || action.Id >= m_nextIndex)
			{
				throw new ArgumentException("Invalid action id detected", "action");
			}

			long posn = m_lastPosition;
			if (m_positionChanged)
			{
				m_stream.Position = m_lastPosition;
				m_positionChanged = false;
			}
			// Dictionary.Add throws on a duplicate id before anything is serialized, so nothing is
			// written for it.
			m_collection.Add(action.Id, posn);
			m_actionFormatter.SerializeTo(action, m_writer);
			m_lastPosition = m_stream.Position;

			return posn;
		}

		public int GetNextId()
		{
			// Returns the current value and then increments it, so the first call yields the
			// constructor's beginIndex.
			return m_nextIndex++;
		}

		public void Reorder(List<int> reorderedIndexes)
		{
			if (reorderedIndexes == null)
			{
				throw new ArgumentNullException("reorderedIndexes");
			}

			if (reorderedIndexes.Count != m_collection.Count)
			{
				throw new ArgumentException("Count of actions is different", "reorderedIndexes");
			}

			// Only the count is checked; an id with no entry throws KeyNotFoundException when
			// enumeration reaches it.
			m_reorderedCollection = reorderedIndexes;
		}

		#region Overrides of Container

		public override IEnumerator<ModelAction> GetEnumerator()
		{
			// Because this is an iterator, this line runs on the first MoveNext, not when
			// GetEnumerator is called.
			m_positionChanged = true;

			if (m_reorderedCollection == null)
			{
				// Actions are stored back to back from offset 0 in Add order, so reading Count
				// records in a row returns them all.
				m_stream.Position = 0L;
				for (int i = 0; i < m_collection.Count; ++i)
				{
					yield return m_actionFormatter.DeserializeFrom(m_reader);
				}
			}
			else
			{
				foreach (int actionId in m_reorderedCollection)
				{
					m_stream.Position = m_collection[actionId];
					yield return m_actionFormatter.DeserializeFrom(m_reader);
				}
			}
		}
	
		#endregion Overrides of Container

		#region Overrides of ActionContainerBase

		public override int Count
		{
			[DebuggerStepThrough]
			get { return m_collection.Count; }
		}

		public override int NextActionIndex
		{
			[DebuggerStepThrough]
			get { return m_nextIndex; }
		}

		public override bool TryGetPrimaryAction(int actionId, out ModelAction action)
		{
			long posn;
			if (m_collection.TryGetValue(actionId, out posn))
			{
				m_positionChanged = true;
				m_stream.Position = posn;
				action = m_actionFormatter.DeserializeFrom(m_reader);
				return true;
			}
			
			action = null;
			return false;
		}

        public override void Deserialize(BinaryReader reader)
        {
        }

        public override void Serialize(BinaryWriter writer)
        {
        }

        #endregion
    }
}
