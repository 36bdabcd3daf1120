using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Quest.Shared.Changing;
using Quest.Shared.Diagnostics;
using Quest.Shared.Serialization;

namespace Quest.Schema.Common.Interfaces.Sources
{
	/// <summary>
	/// Represents collection of <see cref="SourceInfo"/>.
	/// </summary>
	/// <remarks>
	/// <para>This class is mutable, but designed around immutable principals; a list of <see cref="SourceInfo"/>, each with a unique slot number, and a "pointer" to the source.
	/// When this class is exposed publicly, the <see cref="SetAsReadOnly"/> method must be called before exposure.</para>
	/// </remarks>
	[Serializable]
	[SerializableFormatter(typeof(Formatter))]
	[DebuggerDisplay("Count:{Count}")]
	[DebuggerTypeProxy(typeof(DebugView))]
	public sealed class SourceInfoCollection : IEnumerable<SourceInfo>
	{
		/// <summary>
		/// Occurs when the collection changes in any way.
		/// </summary>
		[field: NonSerialized]
		public event EventHandler Changed;

		/// <summary>
		/// Occurs when the source changes.
		/// </summary>
		[field: NonSerialized]
		public event EventHandler<ValueChangedEventArgs<int?>> SourceIndexChanged;

		/// <summary>
		/// Occurs when the target changes.
		/// </summary>
		[field: NonSerialized]
		public event EventHandler<ValueChangedEventArgs<int?>> TargetIndexChanged;

		/// <summary>
		/// Raises the <see cref="Changed"/> event.
		/// </summary>
		private void OnChanged()
		{
			if(Changed != null)
				Changed(this, EventArgs.Empty);
		}

		/// <summary>
		/// Raises the <see cref="SourceIndexChanged"/> event.
		/// </summary>
		/// <param name="e">Event args describing the nature of the event.</param>
		private void OnSourceChanged(ValueChangedEventArgs<int?> e)
		{
			if(SourceIndexChanged != null)
				SourceIndexChanged(this, e);

			// Subscribers to SourceIndexChanged are notified before the general Changed event, so
			// a Changed handler already sees the new source slot.
			OnChanged();
		}

		/// <summary>
		/// Raises the <see cref="TargetIndexChanged"/> event.
		/// </summary>
		/// <param name="e">Event args describing the nature of the event.</param>
		private void OnTargetChanged(ValueChangedEventArgs<int?> e)
		{
			if(TargetIndexChanged != null)
				TargetIndexChanged(this, e);
			// As with the source, the specific TargetIndexChanged event fires first and Changed
			// follows.
			OnChanged();
		}

		/// <summary>
		/// Creates a new instance of <see cref="SourceInfoCollection"/>.
		/// </summary>
		public SourceInfoCollection()
		{
			m_dict = new Dictionary<int, SourceInfo>();
		}

		/// <summary>
		/// Creates a new instance of <see cref="SourceInfoCollection"/> with initial source and target.
		/// </summary>
		/// <param name="source">Source info.</param>
		/// <param name="target">Target info.</param>
		public SourceInfoCollection(SourceInfo source, SourceInfo target)
			:
			this()
		{
			// Source is added before target, so when neither info has a slot number the source
			// gets slot 0 and the target slot 1 in a fresh collection.
			AddSource(source);
			AddTarget(target);
		}

		/// <summary>
		/// Creates a new instance of <see cref="SourceInfoCollection"/> from another one.
		/// </summary>
		/// <param name="original">Original collection object.</param>
		private SourceInfoCollection(SourceInfoCollection original)
		{
			if (original == null)
				throw new ArgumentNullException("original");

			// The dictionary is copied but the SourceInfo objects are shared with the original, so
			// changing an item through the clone is seen by both collections. The clone is
			// writable even when the original is read-only, because m_readOnly is not copied.
			m_dict = new Dictionary<int, SourceInfo>(original.m_dict);
			m_sourceSlotNumber = original.m_sourceSlotNumber;
			m_targetSlotNumber = original.m_targetSlotNumber;
			m_nextSlotNumber = original.m_nextSlotNumber;
		}

		/// <summary>
		/// Gets the number of elements in the collection.
		/// </summary>
		public int Count
		{
			[DebuggerStepThrough]
			get { return m_dict.Count; }
		}

		/// <summary>
		/// Gets the Source <see cref="SourceInfo"/> in the collection. (Can be null)
		/// </summary>
		public SourceInfo Source
		{
			get
			{
				if (m_sourceSlotNumber == null)
					return null;

				// This relies on the source slot always being a key in m_dict. The setter and
				// RemoveAt keep that true, but a deserialized stream with a dangling slot would
				// throw KeyNotFoundException here.
				return m_dict[m_sourceSlotNumber.Value];
			}
		}

		/// <summary>
		/// Gets the Target <see cref="SourceInfo"/> in the collection. (Can be null)
		/// </summary>
		public SourceInfo Target
		{
			get
			{
				if (m_targetSlotNumber == null)
					return null;

				// always non-null according to our assumptions
				return m_dict[m_targetSlotNumber.Value];
			}
		}

		/// <summary>
		/// Gets a value indicating whether the collection is read-only.
		/// </summary>
		public bool ReadOnly
		{
			[DebuggerStepThrough]
            get { return m_readOnly; }
		}

		/// <summary>
		/// Gets or sets the <see cref="SourceInfo"/> slot number occupying as the Source of this collection. (Can be null)
		/// </summary>
		public int? SourceSlotNumber
		{
			[DebuggerStepThrough]
			get { return m_sourceSlotNumber; }
			set
			{
				CheckReadOnly();

				if(value.HasValue)
				{
					// Only occupied slots can be chosen. Null is always allowed and clears the
					// source.
					if(!m_dict.ContainsKey(value.Value))
						throw new ArgumentOutOfRangeException("value");
				}

				// don't do anything if the value doesn't change
				if(value == m_sourceSlotNumber)
					return;

				// The args are built before the field is overwritten so that they still hold the
				// old value alongside the new one.
				var e = new ValueChangedEventArgs<int?>(value, m_sourceSlotNumber);
				m_sourceSlotNumber = value;
				OnSourceChanged(e);
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="SourceInfo"/> slot number occupying as the Target of this collection. (Can be null)
		/// </summary>
		public int? TargetSlotNumber
		{
			[DebuggerStepThrough]
			get { return m_targetSlotNumber; }
			set
			{
				CheckReadOnly();

				if(value.HasValue)
				{
					if(!m_dict.ContainsKey(value.Value))
						throw new ArgumentOutOfRangeException("value");
				}

				// don't do anything if the value doesn't change
				if(value == m_targetSlotNumber)
					return;

				var e = new ValueChangedEventArgs<int?>(value, m_targetSlotNumber);
				m_targetSlotNumber = value;
				OnTargetChanged(e);
			}
		}

		/// <summary>
		/// Gets the <see cref="SourceInfo"/> located at given index (not slot).
		/// </summary>
		/// <param name="index">"Index" number to get.</param>
		/// <returns>Source info at index.</returns>
		/// <exception cref="ArgumentOutOfRangeException">Index is invalid.</exception>
		public SourceInfo this[int index]
		{
			[DebuggerStepThrough]
			get { return m_dict[index]; }
		}

		/// <summary>
		/// Returns a value indicating whether the object has a non-null value for this object.
		/// </summary>
		public bool HasSourceSlotNumber
		{
			[DebuggerStepThrough]
			get { return m_sourceSlotNumber.HasValue; }
		}

		/// <summary>
		/// Returns a value indicating whether the object has a non-null value for this object.
		/// </summary>
		public bool HasTargetSlotNumber
		{
			[DebuggerStepThrough]
			get { return m_targetSlotNumber.HasValue; }
		}

		/// <summary>
		/// Gets the slot number that will be given to the next item added to the collection, if no slot number is specified.
		/// </summary>
		public int NextSlotNumber
		{
			[DebuggerStepThrough]
			get { return m_nextSlotNumber; }
		}

		/// <summary>
		/// Returns the slot numbers occupied in the collection.
		/// </summary>
		public IEnumerable<int> Slots
		{
			get { return m_dict.Keys; }
		}

		/// <summary>
		/// Adds an item to this collection.
		/// </summary>
		/// <param name="info">Info to add.</param>
		/// <returns><see cref="SourceInfo.SlotNumber"/> of added info.</returns>
		/// <exception cref="ApplicationException">Collection is read-only or given <see cref="SourceInfo.SlotNumber"/> value is already occupied.</exception>
		public int Add(SourceInfo info)
		{
			int slotNumber = AddInternal(info);
			OnChanged();
			return slotNumber;
		}

		/// <summary>
		/// Adds new source to collection and establishes connection with it.
		/// </summary>
		/// <param name="info">Info to add.</param>
		/// <returns><see cref="SourceInfo.SlotNumber"/> of added info.</returns>
		/// <exception cref="ApplicationException">Collection is read-only or given <see cref="SourceInfo.SlotNumber"/> value is already occupied.</exception>
		public int AddSource(SourceInfo info)
		{
			// AddSource raises SourceIndexChanged and Changed through the setter, then Changed a
			// second time. Handlers must tolerate seeing Changed twice for one call.
			SourceSlotNumber = AddInternal(info);
			OnChanged();
			// ReSharper disable once AssignNullToNotNullAttribute // resharper doesn't recognize that slot number will be assigned above
			return m_sourceSlotNumber.Value;
		}

		/// <summary>
		/// Adds new target to collection and establishes connection with it.
		/// </summary>
		/// <param name="info">Info to add.</param>
		/// <returns><see cref="SourceInfo.SlotNumber"/> of added info.</returns>
		/// <exception cref="ApplicationException">Collection is read-only or given <see cref="SourceInfo.SlotNumber"/> value is already occupied.</exception>
		public int AddTarget(SourceInfo info)
		{
			TargetSlotNumber = AddInternal(info);
			OnChanged();
			// ReSharper disable once AssignNullToNotNullAttribute // resharper doesn't recognize that slot number will be assigned above
			return m_targetSlotNumber.Value;
		}

		/// <summary>
		/// Remove info from collection.
		/// </summary>
		/// <param name="slotNumber">Which source info to remove. If this info is source or target, it will be automatically removed from it.</param>
		/// <exception cref="ApplicationException">Collection is read-only.</exception>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="slotNumber"/> is invalid.</exception>
		public void RemoveAt(int slotNumber)
		{
			CheckReadOnly();

			if(!m_dict.ContainsKey(slotNumber))
				throw new ArgumentOutOfRangeException("slotNumber");

			// The fields are cleared directly, not through the setters, so no SourceIndexChanged
			// or TargetIndexChanged event fires when a removed slot was the source or target. Only
			// Changed is raised.
			if(SourceSlotNumber == slotNumber)
				m_sourceSlotNumber = null;

			if(TargetSlotNumber == slotNumber)
				m_targetSlotNumber = null;

			// m_nextSlotNumber is not lowered here, so a removed slot number is never handed out
			// again automatically.
			m_dict.Remove(slotNumber);
			OnChanged();
		}

		/// <summary>
		/// Makes this collection read-only.
		/// </summary>
		public void SetAsReadOnly()
		{
			// This is one-way, because nothing in the class clears the flag.
			m_readOnly = true;
		}

		/// <summary>
		/// Clones this collection.
		/// </summary>
		/// <returns>Clone of collection.</returns>
		public SourceInfoCollection Clone()
		{
			return new SourceInfoCollection(this);
		}

		/// <summary>
		/// Gets all the slot numbers and sources.
		/// </summary>
		/// <returns>Slot numbers and sources pairs.</returns>
		public IEnumerable<KeyValuePair<int, SourceInfo>> GetSourcesWithSlotNumbers()
		{
			return m_dict;
		}

		/// <summary>
		/// Manually raises the changed event.  This method exists only for collecting and testing data changes in debug.  IT DOES NOTHING IN A RELEASE BUILD.
		/// </summary>
		[Conditional("DEBUG")]
		public void RaiseChange()
		{
            OnChanged();
		}

		/// <summary>
		/// Recalculates slot numbers to start from zero onwards with next free number based on current slots.
		/// </summary>
		public void NormalizeSlots()
		{
			CheckReadOnly();
            // Example: slots {2, 5, 9} with the source at 5 become {0, 1, 2} with the source at 1,
            // and the next slot number becomes 3. Items are cloned, so references held to the old
            // SourceInfo objects keep their old slot numbers. No events are raised.
            var renumbered = new Dictionary<int, SourceInfo>(m_dict.Count);
			var numbers = new List<int>(m_dict.Keys);
			numbers.Sort();
			int i = 0;
			bool sourceMoved = false, targetMoved = false;

			for(; i < numbers.Count; i++)
			{
				int oldSlot = numbers[i];
				// The clone drops the slot number, so it is given its new key i.
				var item = m_dict[oldSlot].Clone();
				item.SetSlotNumber(i);
				renumbered.Add(i, item);

				if(!sourceMoved && m_sourceSlotNumber.HasValue && m_sourceSlotNumber.Value == oldSlot)
				{
					sourceMoved = true;
					m_sourceSlotNumber = i;
				}

				if(!targetMoved && m_targetSlotNumber.HasValue && m_targetSlotNumber.Value == oldSlot)
				{
					targetMoved = true;
					m_targetSlotNumber = i;
				}
			}

			m_nextSlotNumber = i;
			m_dict = renumbered;
		}

		/// <summary>
		/// Actually adds source info to collection without raising event.
		/// </summary>
		/// <param name="info">Info to add.</param>
		/// <returns><see cref="SourceInfo.SlotNumber"/> of added info.</returns>
		/// <exception cref="ApplicationException">Given <paramref name="info"/>'s <see cref="SourceInfo.SlotNumber"/> is not null and already used in collection.</exception>
		private int AddInternal(SourceInfo info)
		{
			CheckReadOnly();

			if(info.HasSlotNumber)
			{
				if(m_dict.ContainsKey(info.SlotNumber.Value))
					throw new ApplicationException("Try add source info to already used slot");
				// An explicit slot at or beyond the counter moves the counter past it, so that
				// later automatic slots never collide. For example, adding slot 7 when the counter
				// is 3 makes it 8.
				if(m_nextSlotNumber <= info.SlotNumber.Value)
					m_nextSlotNumber = info.SlotNumber.Value + 1;
			}
			else
				info.SetSlotNumber(m_nextSlotNumber++);

			m_dict.Add(info.SlotNumber.Value, info);
			return info.SlotNumber.Value;
		}

		/// <summary>
		/// Checks if collection is read-only and throws exception in this case.
		/// </summary>
		/// <exception cref="ApplicationException">Collection is read-only.</exception>
		private void CheckReadOnly()
		{
			if(m_readOnly)
				throw new ApplicationException("Try change read only collection");
		}

		/// <summary>
		/// Returns an enumerator that iterates through the collection.
		/// </summary>
		/// <returns>An enumerator that can be used to iterate through the collection.</returns>
		public IEnumerator<SourceInfo> GetEnumerator()
		{
            return m_dict.Values.GetEnumerator();
		}

		/// <summary>
		/// Returns an enumerator that iterates through a collection.
		/// </summary>
		/// <returns>An <see cref="T:System.Collections.IEnumerator" /> object that can be used to iterate through the collection.</returns>
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
            return GetEnumerator();
		}

		#region Private fields.

		/// <summary>
		/// Gives <see cref="SourceInfo"/> by it's source slot number.
		/// </summary>
		private Dictionary<int, SourceInfo> m_dict;

		/// <summary>
		/// Slot number of next info to add.
		/// </summary>
		private int m_nextSlotNumber;

		/// <summary>
		/// Slot number of source.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? m_sourceSlotNumber;

		/// <summary>
		/// Slot number of target.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? m_targetSlotNumber;

		/// <summary>
		/// Is collection read-only.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool m_readOnly;

		#endregion

		#region Nested type: Formatter

		/// <summary>
		/// Formatter class for <see cref="SourceInfoCollection"/>.
		/// </summary>
		public sealed class Formatter : CompatibilityClassFormatter<SourceInfoCollection>
		{
			/// <summary>
			/// Formatter for slot number.
			/// </summary>
			private static readonly Formatter<int?> ms_slotNumberFormatter = Formatters.GetFormatter<int?>();

			/// <summary>
			/// Formatter for source info collection (version 1).
			/// </summary>
			private static readonly Formatter<List<SourceInfo>> ms_sourceFormatterOld = Formatters.GetFormatter<List<SourceInfo>>();

			/// <summary>
			/// Formatter for source info collection.
			/// </summary>
			private static readonly Formatter<Dictionary<int, SourceInfo>> ms_sourceFormatter = Formatters.GetFormatter<Dictionary<int, SourceInfo>>();

			/// <summary>
			/// Actually serializes a value.
			/// </summary>
			protected override void ProtectedSerializeTo(SourceInfoCollection value, BinaryWriter writer)
			{
				// The field order here must match case 3 of ProtectedDeserializeFrom: source,
				// target, read-only flag, dictionary, next slot.
				ms_slotNumberFormatter.SerializeTo(value.m_sourceSlotNumber, writer);
				ms_slotNumberFormatter.SerializeTo(value.m_targetSlotNumber, writer);
				writer.Write(value.m_readOnly);
				ms_sourceFormatter.SerializeTo(value.m_dict, writer);
				writer.Write(value.m_nextSlotNumber);
			}

			/// <summary>
			/// Actually deserializes the value.
			/// </summary>
			protected override SourceInfoCollection ProtectedDeserializeFrom(short compatibility, BinaryReader reader)
			{
				var res = new SourceInfoCollection();

				switch (compatibility)
				{
					case 1:
						// Version 1 stored the slot numbers as plain ints, with -1 meaning none,
						// not as nullable values.
						var sourceSlotNumber = reader.ReadInt32();
						var targetSlotNumber = reader.ReadInt32();
						var readOnly = reader.ReadBoolean();
						var sources = ms_sourceFormatterOld.DeserializeFrom(reader);

						if(sourceSlotNumber != -1)
							res.m_sourceSlotNumber = sourceSlotNumber;
						else
							res.m_sourceSlotNumber = null;

						if(targetSlotNumber != -1)
							res.m_targetSlotNumber = targetSlotNumber;
						else
							res.m_targetSlotNumber = null;

						foreach(SourceInfo info in sources)
							res.Add(info);

						// Add has moved the counter past the highest stored slot, which the count
						// never exceeds, so slots with gaps do not collide with later ones.
						res.m_nextSlotNumber = Math.Max(res.m_nextSlotNumber, res.Count);
						res.m_readOnly = readOnly;
						break;
					case 2:
						res.m_sourceSlotNumber = ms_slotNumberFormatter.DeserializeFrom(reader);
						res.m_targetSlotNumber = ms_slotNumberFormatter.DeserializeFrom(reader);
						res.m_readOnly = reader.ReadBoolean();
						res.m_dict = ms_sourceFormatter.DeserializeFrom(reader);
						int nextSlotNumber = 0;

						// Version 2 did not store the counter, so it is rebuilt as the highest
						// slot plus one. For example, slots {0, 4} give 5, and an empty collection
						// gives 0. This assumes every stored info has a slot number.
						foreach(var pair in res.m_dict)
							if (pair.Value.SlotNumber.Value >= nextSlotNumber)
								nextSlotNumber = pair.Value.SlotNumber.Value + 1;

						res.m_nextSlotNumber = nextSlotNumber;
						break;
					case 3:
						res.m_sourceSlotNumber = ms_slotNumberFormatter.DeserializeFrom(reader);
						res.m_targetSlotNumber = ms_slotNumberFormatter.DeserializeFrom(reader);
						res.m_readOnly = reader.ReadBoolean();
						res.m_dict = ms_sourceFormatter.DeserializeFrom(reader);
						res.m_nextSlotNumber = reader.ReadInt32();
						break;
					default:
						throw new ApplicationException("Wrong logical branch.");
				}

				return res;
			}

			/// <summary>
			/// Gets compatibility version to use to serialize.
			/// </summary>
			protected override short GetCompatibilityVersion(SourceInfoCollection value)
			{
				// When the layout changes, bump this number and keep the older cases readable.
				return 3;
			}
		}

		#endregion

		#region DebugView

		/// <summary>
		/// Implements a debug view for <see cref="SourceInfoCollection"/>.
		/// </summary>
		private sealed class DebugView : IDebugViewCollection
		{
			/// <summary>
			/// The data.
			/// </summary>
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private readonly DebugViewCollection<SourceInfoCollection, SourceInfo> m_coll;

			/// <summary>
			/// Initializes a new instance of the <see cref="DebugView"/> class.
			/// </summary>
			/// <param name="collection">The collection.</param>
			public DebugView(SourceInfoCollection collection)
			{
				m_coll = new DebugViewCollection<SourceInfoCollection, SourceInfo>(collection);
			}

			/// <summary>
			/// Gets the items.
			/// </summary>
			[DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
			public DebugItem[] Items
			{
				[DebuggerStepThrough]
				get
				{ return m_coll.Items; }
			}
		}

		#endregion
	}
}
