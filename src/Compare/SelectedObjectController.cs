/*
 * Wraps a SelectedObjectCollection and raises events when the selection changes. Each changing
 * method updates the collection and then calls OnCollectionChanged, which raises ListChanged with
 * Reset and then CollectionChanged with the initiator, the affected objects and the change type.
 * SelectItems and ClearItems report only objects that the collection's Add or Remove returned
 * non-null, and they raise nothing when there are none. Both SyncObjects overloads rebuild the
 * collection from the surviving items and raise Select with the kept list, then Clear with the
 * dropped ones if any.
 */
using System;
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.Tree.Search;
using System.ComponentModel;

namespace Quest.Schema.Common.Interfaces.Compare
{
	public sealed class SelectedObjectController : IEnumerable<SelectedObject>
	{
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly SelectedObjectCollection m_collection;

		private void OnCollectionChanged(string initiator, List<SelectedObject> objects, SelectedObjectControllerChangeType type)
		{
			// Copying the delegate to a local means a handler removed between the null check and
			// the call cannot cause a null call.
			ListChangedEventHandler listEvent = ListChanged;
			if (listEvent != null)
			{
				// Always a Reset with index -1, so bound list views refresh in full rather than
				// per item.
				listEvent(this, new ListChangedEventArgs(ListChangedType.Reset, -1));
			}
			EventHandler<SelectedObjectCollectionChangedEventArgs> changedEvent = CollectionChanged;
			if (changedEvent != null)
			{
				changedEvent(this, new SelectedObjectCollectionChangedEventArgs(initiator, objects, type));
			}
		}

		public event EventHandler<SelectedObjectCollectionChangedEventArgs> CollectionChanged;

		public event ListChangedEventHandler ListChanged;

		public SelectedObjectController() : this(null)
		{ }

		public SelectedObjectController(SelectedObjectCollection collection)
		{
			// A null collection gives a new empty one, so m_collection is never null.
			m_collection = collection ?? new SelectedObjectCollection();
		}

		public int Count
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_collection.Count; }
		}

		public SelectedObjectCollection Collection
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_collection; }
		}

		public bool IsEmpty
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_collection.IsEmpty; }
		}

		public void Clear()
		{
			m_collection.Clear();
			// Raises the event even if the collection was already empty, with null initiator and
			// objects.
			OnCollectionChanged(null, null, SelectedObjectControllerChangeType.Clear);
		}
		
		public void SelectItems(string changeInitiator, params SelectedObject[] objects)
		{
			// The cast selects the IEnumerable overload; without it this call would resolve back
			// to this params method.
			SelectItems(changeInitiator, (IEnumerable<SelectedObject>)objects);
		}

		public void SelectItems(string changeInitiator, IEnumerable<SelectedObject> objects)
		{
			List<SelectedObject> changedObjects = new List<SelectedObject>();
			foreach (SelectedObject obj in objects)
			{
				// Only a non-null result from Add counts as a change to report.
				SelectedObject selectedObj = m_collection.Add(obj);
				if (selectedObj != null)
				{
					changedObjects.Add(selectedObj);
				}
			}

			if (changedObjects.Count != 0)
			{
				OnCollectionChanged(changeInitiator, changedObjects, SelectedObjectControllerChangeType.Select);
			}
		}
	
		public void ClearItems(string changeInitiator, params SearchLevels<string>[] objects)
		{
			List<SelectedObject> changedObjects = new List<SelectedObject>(objects.Length);
			foreach (SearchLevels<string> obj in objects)
			{
				SelectedObject changedSelectedObj = m_collection.Remove(obj);
				if (changedSelectedObj != null)
				{
					changedObjects.Add(changedSelectedObj);
				}
			}

			if (changedObjects.Count != 0)
			{
				OnCollectionChanged(changeInitiator, changedObjects, SelectedObjectControllerChangeType.Clear);
			}
		}

		public void Initialize(SelectedObjectCollection collection)
		{
			// A null or empty collection takes the Clear path and raises a Clear event.
			if (collection == null || collection.Count == 0)
			{
				Clear();
				return;
			}

			m_collection.Initialize(collection);
			// Handlers get a copied list of the new contents, not the collection itself.
			OnCollectionChanged(null, new List<SelectedObject>(m_collection), SelectedObjectControllerChangeType.Select);
		}

		public void SyncObjects(IEnumerable<ISearchLevelsDecorator<string>> levelsList)
		{
			if (levelsList == null)
			{
				Clear();
				return;
			}

			// Used as a set: each key maps to itself, and it holds the current selections that
			// appear in levelsList.
			Dictionary<SearchLevels<string>, SearchLevels<string>> levels = new Dictionary<SearchLevels<string>, SearchLevels<string>>(m_collection.Count);
			foreach (ISearchLevelsDecorator<string> item in levelsList)
			{
				var itemLevels = item.Levels;
				// The ContainsKey check skips duplicates in levelsList, which Dictionary.Add would
				// otherwise throw on.
				if (m_collection.Contains(item.Levels) && !levels.ContainsKey(itemLevels))
				{
					levels.Add(itemLevels, itemLevels);
				}
			}

			bool hasChanges = false;
			List<SelectedObject> selectedObjects = new List<SelectedObject>(m_collection.Count);
			List<SelectedObject> clearedObjects = new List<SelectedObject>(m_collection.Count);
			// Example: selection {A,B,C} with levelsList holding A and C gives kept [A,C] and
			// cleared [B]; the collection becomes [A,C], then Select [A,C] and Clear [B] are
			// raised.
			foreach (SelectedObject item in m_collection)
			{
				if (!levels.ContainsKey(item.Levels))
				{
					clearedObjects.Add(item);
					hasChanges = true;
					continue;
				}

				selectedObjects.Add(item);
			}

			// If every selected item appears in levelsList, nothing changes and no event is
			// raised.
			if (hasChanges)
			{
				m_collection.Initialize(selectedObjects);
				OnCollectionChanged(null, selectedObjects, SelectedObjectControllerChangeType.Select);
				if (clearedObjects.Count != 0)
				{
					OnCollectionChanged(null, clearedObjects, SelectedObjectControllerChangeType.Clear);
				}
			}
		}

		public void SyncObjects(Func<SearchLevels<string>, SearchLevels<string>> checkAndNormalizeObjMethod)
		{
			if (checkAndNormalizeObjMethod == null)
			{
				throw new ArgumentNullException("checkAndNormalizeObjMethod");
			}

			bool hasChanges = false;
			List<SelectedObject> selectedObjects = new List<SelectedObject>(m_collection.Count);
			List<SelectedObject> clearedObjects = new List<SelectedObject>(m_collection.Count);
			foreach (SelectedObject item in m_collection)
			{
				// The callback returns null to drop an item, an equal value to keep it, or a
				// different value to replace it.
				var normalizedLevels = checkAndNormalizeObjMethod(item.Levels.ToStrongTyped());
				if (normalizedLevels == null)
				{
					clearedObjects.Add(item);
					hasChanges = true;
					continue;
				}

				// Compared with item.Levels itself, not with the ToStrongTyped value passed to the
				// callback.
				if (normalizedLevels.Equals(item.Levels))
				{
					selectedObjects.Add(item);
					continue;
				}

				// A replacement keeps the original SelectType and counts as a change even though
				// nothing is cleared.
				selectedObjects.Add(new SelectedObject(normalizedLevels, item.SelectType));
				hasChanges = true;
			}

			if (hasChanges)
			{
				m_collection.Initialize(selectedObjects);
				OnCollectionChanged(null, selectedObjects, SelectedObjectControllerChangeType.Select);
				if (clearedObjects.Count != 0)
				{
					OnCollectionChanged(null, clearedObjects, SelectedObjectControllerChangeType.Clear);
				}
			}
		}

		public IEnumerator<SelectedObject> GetEnumerator()
		{
			return m_collection.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
