using System.Diagnostics;
using Quest.Schema.Common.Interfaces.OnionMechanism;
using Quest.Schema.Common.Interfaces.OnionMechanism.StoredObjects;
using Quest.Shared.Dictionary;

namespace Quest.Schema.Common.Interfaces.Actions.Storages.Infos
{
	/// <summary>
	/// Description of a kind of editable action property: its byte index and name. Creating an
	/// info adds it to its dictionary.
	/// </summary>
	public abstract class StorageInfo : InfoBase<byte, StorageInfo>
	{
		protected StorageInfo(byte index, string name, StorageInfoDictionary dictionary)
			: base(index, dictionary, name)
		{
		}
	}

	/// <summary>
	/// Storage info whose editable objects are of type <typeparamref name="TEditObj"/>, kept by
	/// <typeparamref name="TIndex"/>.
	/// </summary>
	public abstract class StorageInfo<TIndex, TEditObj> : StorageInfo
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly TEditObj m_default;

		protected StorageInfo(byte index, string name, StorageInfoDictionary dictionary, TEditObj defaultObj)
			: base(index, name, dictionary)
		{
			m_default = defaultObj;
		}

		/// <summary>
		/// Editable object given when a StorageCollection has no storage for this info.
		/// </summary>
		public TEditObj Default
		{
			[DebuggerStepThrough]
			get { return m_default; }
		}
	}

	/// <summary>
	/// Storage info whose storage takes new contents of type <typeparamref name="TNew"/>, reads
	/// earlier ones of type <typeparamref name="TView"/> and edits them as
	/// <typeparamref name="TEdit"/>.
	/// </summary>
	public sealed class StorageInfo<TIndex, TEditableObj, TNew, TView, TEdit> : StorageInfo<TIndex, TEditableObj>
		where TEditableObj : EditableObject<TEdit>
		where TEdit : TView
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly CreateStorageDelegate<TIndex, TNew, TView> m_createMethod;

		public StorageInfo(byte index, string name, StorageInfoDictionary dictionary, TEditableObj defaultObj, CreateStorageDelegate<TIndex, TNew, TView> createMethod)
			: base(index, name, dictionary, defaultObj)
		{
			m_createMethod = createMethod;
		}

		/// <summary>
		/// Creates the storage of this info, to be added to a StorageCollection under it.
		/// </summary>
		public ManageStorage CreateStorage(ObjectDictionaryContainer<TIndex, TNew> container, IDictionaryContainer<TIndex, TView> oldContainer)
		{
			return m_createMethod(container, oldContainer);
		}
	}
}
