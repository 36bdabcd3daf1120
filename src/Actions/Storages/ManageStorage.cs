using System.Diagnostics;
using Quest.Schema.Common.Interfaces.OnionMechanism;
using Quest.Schema.Common.Interfaces.OnionMechanism.StoredObjects;

namespace Quest.Schema.Common.Interfaces.Actions.Storages
{
	/// <summary>
	/// Storage of one kind of editable action property, kept in a StorageCollection.
	/// </summary>
	public abstract class ManageStorage
	{
	}

	/// <summary>
	/// Storage that gives and takes the editable objects of its property by index.
	/// </summary>
	public abstract class ManageStorage<TIndex, TEditObj> : ManageStorage
	{
		/// <summary>
		/// Returns a new editable object holding the content kept for the index.
		/// </summary>
		public abstract TEditObj GetEditObject(TIndex index);

		/// <summary>
		/// Keeps the content of a changed editable object under the index.
		/// </summary>
		public abstract void SetEditObject(TIndex index, TEditObj editObj);

		/// <summary>
		/// Keeps the content under the index; it must be of the storage's content type.
		/// </summary>
		public abstract void SetContent<TContent>(TIndex index, TContent content);
	}

	/// <summary>
	/// Storage over a container of new contents and an optional container of earlier contents.
	/// New contents are written to the first one only; for an index both hold, the new content
	/// replaces the earlier one.
	/// </summary>
	public abstract class ManageStorage<TIndex, TNew, TView, TEdit, TEditableObj> : ManageStorage<TIndex, TEditableObj>
		where TEditableObj : EditableObject<TEdit>
		where TEdit : TNew, TView
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly ObjectDictionaryContainer<TIndex, TNew> m_container;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly IDictionaryContainer<TIndex, TView> m_oldContainer;

		protected ManageStorage(ObjectDictionaryContainer<TIndex, TNew> container, IDictionaryContainer<TIndex, TView> oldContainer)
		{
			m_container = container;
			m_oldContainer = oldContainer;
		}

		/// <summary>
		/// Contents written through this storage.
		/// </summary>
		public ObjectDictionaryContainer<TIndex, TNew> Container
		{
			[DebuggerStepThrough]
			get { return m_container; }
		}

		/// <summary>
		/// Earlier contents; null when there are none.
		/// </summary>
		public IDictionaryContainer<TIndex, TView> OldContainer
		{
			[DebuggerStepThrough]
			get { return m_oldContainer; }
		}

		/// <summary>
		/// An unchanged object is not written, so an unchanged index keeps its earlier content.
		/// </summary>
		public sealed override void SetEditObject(TIndex index, TEditableObj editObj)
		{
			if (editObj.IsChanged)
				m_container[index] = editObj.Value;
		}

		public sealed override void SetContent<TContent>(TIndex index, TContent content)
		{
			m_container[index] = (TNew) (object) content;
		}
	}
}
