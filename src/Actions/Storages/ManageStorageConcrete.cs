using Quest.Schema.Common.Interfaces.OnionMechanism;
using Quest.Schema.Common.Interfaces.OnionMechanism.StoredObjects;

namespace Quest.Schema.Common.Interfaces.Actions.Storages
{
	/// <summary>
	/// Storage of a single value per index.
	/// </summary>
	public sealed class ManageStorageConcrete<TIndex, T> : ManageStorage<TIndex, T, T, T, EditableObject<T>>
	{
		public ManageStorageConcrete(ObjectDictionaryContainer<TIndex, T> container, IDictionaryContainer<TIndex, T> oldContainer)
			: base(container, oldContainer)
		{
		}

		public override EditableObject<T> GetEditObject(TIndex index)
		{
			return new EditableObjectConcrete<TIndex, T>(index, LoadContent, false);
		}

		/// <summary>
		/// The new content, else the earlier one, else the default value of <typeparamref name="T"/>.
		/// </summary>
		private T LoadContent(TIndex index)
		{
			T content;
			if (Container.TryGetValue(index, out content))
				return content;

			if (OldContainer != null && OldContainer.TryGetValue(index, out content))
				return content;

			return default(T);
		}
	}
}
