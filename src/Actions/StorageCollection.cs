/*
 * Holds the storages that extend model actions with extra properties, keyed by each StorageInfo's
 * byte Index in a sorted list. Typed getters and setters cast the stored ManageStorage to the
 * generic form that matches the info, so a storage must be added under an info whose types match
 * later requests. GetEditObject falls back to the info's Default when no storage was added, while
 * the setters and GetStorage index the list directly.
 */
namespace Quest.Schema.Common.Interfaces.Actions
{
    using System.Collections.Generic;

    using Quest.Schema.Common.Interfaces.Actions.Storages;
    using Quest.Schema.Common.Interfaces.Actions.Storages.Infos;

    /// <summary>
    /// Коллекция объектов, расширяющих свойства модели
    /// </summary>
    public sealed class StorageCollection
    {
        /// <summary>
        /// Список хранилищ, сопоставленных с хранилищем
        /// </summary>
        private readonly SortedList<byte, ManageStorage> m_list;
        private readonly StorageInfoDictionary m_storageDictionary;

        public StorageCollection(StorageInfoDictionary dictionary)
        {
            m_storageDictionary = dictionary;
            // The dictionary's Count only sizes the list; storages are added separately through
            // Add.
            m_list = new SortedList<byte, ManageStorage>(dictionary.Count);
        }

        public ManageStorage<TIndex, TNewContent, TViewContent, TEditContent, TEditableObj> GetStorage
            <TIndex, TEditableObj, TNewContent, TViewContent, TEditContent>(
            StorageInfo<TIndex, TEditableObj, TNewContent, TViewContent, TEditContent> key)
            where TEditableObj : EditableObject<TEditContent>
            where TEditContent : TNewContent, TViewContent
        {
            // The indexer throws KeyNotFoundException when no storage was added under that index.
            return (ManageStorage<TIndex, TNewContent, TViewContent, TEditContent, TEditableObj>) m_list[key.Index];
        }

        public bool Contains(StorageInfo info)
        {
            return m_list.ContainsKey(info.Index);
        }

        public void Add(StorageInfo info, ManageStorage storage)
        {
            // SortedList.Add throws if a storage with the same index is already present.
            m_list.Add(info.Index, storage);
        }

        public TEditObj GetEditObject<TIndex, TEditObj>(StorageInfo<TIndex, TEditObj> info, TIndex index)
        {
            ManageStorage storage;
            if (m_list.TryGetValue(info.Index, out storage))
                return ((ManageStorage<TIndex, TEditObj>) storage).GetEditObject(index);
            return info.Default;
        }

        public TEditObj GetEditObjectUnsafe<TIndex, TEditObj>(byte infoIndex, TIndex index)
        {
            // Looks the info up by its byte index, so callers without a typed info get the same
            // Default fallback.
            var info = (StorageInfo<TIndex, TEditObj>) m_storageDictionary[infoIndex];
            return GetEditObject(info, index);
        }

        public void SetEditObject<TIndex, TEditObj>(StorageInfo<TIndex, TEditObj> info, TIndex index, TEditObj editObj)
        {
            ((ManageStorage<TIndex, TEditObj>)m_list[info.Index]).SetEditObject(index, editObj);
        }

        public void SetContent<TIndex, TContent>(StorageInfo<TIndex, EditableObject<TContent>> info, TIndex index,
                                                 TContent content)
        {
            ((ManageStorage<TIndex, EditableObject<TContent>>) m_list[info.Index]).SetContent(index, content);
        }

        public void SetEditObject<TIndex, TEditObj>(byte infoIndex, TIndex index, TEditObj editObj)
        {
            ((ManageStorage<TIndex, TEditObj>)m_list[infoIndex]).SetEditObject(index, editObj);
        }

        public void SetContent<TIndex, TContent>(byte infoIndex, TIndex index, TContent content)
        {
            ((ManageStorage<TIndex, EditableObject<TContent>>)m_list[infoIndex]).SetContent(index, content);
        }
    }
}
