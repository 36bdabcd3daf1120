/*
 * Declares four static storage descriptors. Each one has a byte index, a name, the shared
 * Dictionary, a default editable object and a delegate that builds a manage-storage object from a
 * new container and an old one. The static constructor builds them: the two single-value storages
 * go through the int-keyed helper, and the two message storages pass explicit editable message
 * lists with a MessagesManageStorage factory.
 */
using Quest.Schema.Common.Interfaces.Actions.Storages;
using Quest.Schema.Common.Interfaces.Actions.Storages.Infos;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.Messaging;
using Quest.Schema.Common.Interfaces.OnionMechanism;
using Quest.Schema.Common.Interfaces.OnionMechanism.StoredObjects;
using Quest.Schema.Common.Interfaces.Tree.Search;

namespace Quest.Schema.Common.Interfaces.Actions {
    public static class StorageInfos {
        /// <summary>
        /// Byte identifiers given to the storage infos; all four values are distinct.
        /// </summary>
        public abstract class Indexes {
            public const byte ScriptLocations = 1;
            public const byte ActionMessages  = 2;
            public const byte ObjectMessages  = 3;
            public const byte SpecConditions  = 4;
        }

        /// <summary>
        /// Every StorageInfo built here receives this same instance. Static field initializers run
        /// before the static constructor body, so it is already set when CreateInstance runs.
        /// </summary>
        public static StorageInfoDictionary Dictionary = new StorageInfoDictionary();

        public static readonly StorageInfo<int, EditableObject<ScriptLocation>, ScriptLocation,
                                           ScriptLocation, ScriptLocation> ScriptLocations;
        public static readonly StorageInfo<int, EditableMessageList<int>, MessageList, IMessageList, MessageList>
            ActionMessages;
        public static readonly StorageInfo<SearchLevels<string>, EditableMessageList<SearchLevels<string>>,
                                           MessageList, IMessageList, MessageList> ObjectMessages;
        public static readonly StorageInfo<int, EditableObject<Condition<Divisor>>, Condition<Divisor>,
                                           Condition<Divisor>, Condition<Divisor>> SpecConditions;

        static StorageInfos() {
            // Script locations default to ScriptLocation.Empty, the (0,0) span.
            ScriptLocations =
                CreateInstance(Indexes.ScriptLocations, "ScriptLocations", ScriptLocation.Empty);
            // Action messages are keyed by int and use MessagesManageStorage rather than the
            // generic ManageStorageConcrete used by the helper.
            ActionMessages = CreateInstance<int, EditableMessageList<int>, MessageList, IMessageList, MessageList>(
                Indexes.ActionMessages, "ActionMessages",
                new EditableMessageList<int>(-1, index => null, true), 
                (ObjectDictionaryContainer<int, MessageList> container, IDictionaryContainer<int, IMessageList> oldContainer) => new MessagesManageStorage<int>(container, oldContainer));
            // Object messages are keyed by SearchLevels<string>, with null passed where the action
            // message list passes -1.
            ObjectMessages = CreateInstance<SearchLevels<string>, EditableMessageList<SearchLevels<string>>, MessageList, IMessageList, MessageList>(
                Indexes.ObjectMessages, "ObjectMessages",
                new EditableMessageList<SearchLevels<string>>(null, index => null, true), 
                (ObjectDictionaryContainer<SearchLevels<string>, MessageList> container, IDictionaryContainer<SearchLevels<string>, IMessageList> oldContainer) => new MessagesManageStorage<SearchLevels<string>>(container, oldContainer));
            // Spec conditions default to null, so their editable object yields null for any index.
            SpecConditions =
                CreateInstance<Condition<Divisor>>(Indexes.SpecConditions, "SpecConditions", null);
        }

        /// <summary>
        /// Wraps defaultObj in an int-keyed editable object whose lambda returns that same default
        /// for every index. The new, view and edit content types are all TContent.
        /// </summary>
        private static StorageInfo<int, EditableObject<TContent>, TContent, TContent, TContent> CreateInstance<TContent>(
            byte index, string name, TContent defaultObj) {
            var editObj = new EditableObjectConcrete<int, TContent>(-1, index => defaultObj, true);
            return new StorageInfo<int, EditableObject<TContent>, TContent, TContent, TContent>(
                index, name, Dictionary, editObj,
                (ObjectDictionaryContainer<int, TContent> container, IDictionaryContainer<int, TContent> oldContainer) => new ManageStorageConcrete<int, TContent>(container, oldContainer));
        }
        /// <summary>
        /// Forwards everything unchanged. The constraints make the editable object's content type
        /// usable as the view type.
        /// </summary>
        private static StorageInfo<TIndex, TEditableObj, TNewContent, TViewContent, TEditContent> CreateInstance
            <TIndex, TEditableObj, TNewContent, TViewContent, TEditContent>(
            byte index, string name, TEditableObj defaultObj, CreateStorageDelegate<TIndex, TNewContent, TViewContent> method)
            where TEditableObj: EditableObject<TEditContent>
            where TEditContent: TViewContent {
            return new StorageInfo<TIndex, TEditableObj, TNewContent, TViewContent, TEditContent>(
                index, name, Dictionary, defaultObj, method);
        }
    }
}
