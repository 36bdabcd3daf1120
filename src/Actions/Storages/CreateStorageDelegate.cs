using Quest.Schema.Common.Interfaces.OnionMechanism;
using Quest.Schema.Common.Interfaces.OnionMechanism.StoredObjects;

namespace Quest.Schema.Common.Interfaces.Actions.Storages
{
	/// <summary>
	/// Creates the storage of a storage info over the container that receives new contents and
	/// the container of earlier contents.
	/// </summary>
	public delegate ManageStorage CreateStorageDelegate<TIndex, TNew, TView>(ObjectDictionaryContainer<TIndex, TNew> container, IDictionaryContainer<TIndex, TView> oldContainer);
}
