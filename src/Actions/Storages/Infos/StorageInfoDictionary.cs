using Quest.Shared.Dictionary;

namespace Quest.Schema.Common.Interfaces.Actions.Storages.Infos
{
	/// <summary>
	/// Storage infos by their byte index; each info adds itself when created.
	/// </summary>
	public sealed class StorageInfoDictionary : InfoDictionaryBase<byte, StorageInfo>
	{
		public StorageInfoDictionary()
			: base("Storage Infos")
		{
		}
	}
}
