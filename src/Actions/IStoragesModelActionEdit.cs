namespace Quest.Schema.Common.Interfaces.Actions
{
	/// <summary>
	/// Binds the editable properties of an action edit to the storages of its owner.
	/// </summary>
	public interface IStoragesModelActionEdit
	{
		/// <summary>
		/// Reads the editable properties of the action from the storages.
		/// </summary>
		void Initialize(StorageCollection storages);

		/// <summary>
		/// Writes the editable properties into the storages under the given action id.
		/// </summary>
		void FillStorages(int id, StorageCollection storages);
	}
}
