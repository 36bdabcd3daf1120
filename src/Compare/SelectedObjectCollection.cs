/*
 * Keeps a set of selected objects, each identified by its tree path, in two indexes that every
 * mutating method updates together. _dict maps a path to its object for lookups. _list groups the
 * same objects by the strong type index of the path's last level, for counts, overviews and
 * enumeration. Add decides what happens when a path is already present; the constructors, AddRange
 * and deserialization go through it or mirror its bookkeeping. Clone copies every object, while
 * Split, AddRange and Initialize share object instances between collections.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Shared.Memorizing;
using Quest.Shared.Serialization;

namespace Quest.Schema.Common.Interfaces.Compare
{
    /// <summary>
    /// Коллекция выбранных объектов
    /// </summary>
    [Serializable]
    [SerializableFormatter(typeof(Formatter))]
    public sealed class SelectedObjectCollection : IEnumerable<SelectedObject>
    {
        ///<summary>
        /// Список (останется взависимости от типа)
        ///</summary>
        private readonly ObjectCache<int, List<SelectedObject>> _list;

        ///<summary>
        /// Словарь (остаеться всегда)
        ///</summary>
        private readonly Dictionary<SearchLevels<string>, SelectedObject> _dict;

        /// <summary>
        /// Создает коллекцию выбранных объектов
        /// </summary>
        public SelectedObjectCollection()
            : this(0)
        {
        }

        /// <summary>
        /// Создает коллекцию выбранных объектов
        /// </summary>
        /// <param name="capacity">Предполагаемый размер коллекции</param>
        public SelectedObjectCollection(int capacity)
            : this(capacity, (IEnumerable<SelectedObject>)null)
        {
        }

        /// <summary>
        /// Создает коллекцию выбранных объектов
        /// </summary>
        /// <param name="capacity">Предполагаемый размер коллекции</param>
        /// <param name="collection">Список объектов для добавления</param>
        public SelectedObjectCollection(int capacity, IEnumerable<SelectedObject> collection)
        {
            // The capacity only presizes the path index; the lambda given to the cache builds an
            // empty list for a type index.
            _dict = new Dictionary<SearchLevels<string>, SelectedObject>(capacity);
            _list = new ObjectCache<int, List<SelectedObject>>(i =>new List<SelectedObject>()); 

            if (collection != null)
                foreach (var selectedObject in collection)
                {
                    // Going through Add means a repeated path with the same select type is
                    // dropped, and one with another select type replaces the earlier entry.
                    Add(selectedObject);
                }
        }

        /// <summary>
        /// Builds a collection from bare paths, each stored as a manually selected object typed by
        /// its path's last level.
        /// </summary>
        public SelectedObjectCollection(int capacity, IEnumerable<SearchLevels<string>> collection)
        {
            _dict = new Dictionary<SearchLevels<string>, SelectedObject>(capacity);
            _list = new ObjectCache<int, List<SelectedObject>>(i => new List<SelectedObject>()); 

            if (collection != null)
                foreach (var selectedObject in collection)
                {
                    AddManual(selectedObject, selectedObject.LastLevelTypeIndex);
                }
        }

        /// <summary>
        /// Конструктор копирования
        /// </summary>
        /// <param name="original"> Коллекция  для копирования</param>
        private SelectedObjectCollection(SelectedObjectCollection original)
        {
            // Deep copy: every object is cloned, so changing Checked in the copy leaves the
            // original untouched.
            _dict = new Dictionary<SearchLevels<string>, SelectedObject>(original._dict.Count);
            _list = new ObjectCache<int, List<SelectedObject>>(i => new List<SelectedObject>());
            foreach (var pair in original._list.RawDictionary)
            {
                _list.RawDictionary.TryAdd(
                    pair.Key,
                    new List<SelectedObject>(pair.Value.Select(selObj => selObj.Clone()))
                );
                // The path index is filled from the cloned list entries, so both indexes of the
                // copy refer to the same new instances.
                foreach (var selObj in _list.RawDictionary[pair.Key])
                    _dict.Add(selObj.Levels, selObj);
            }
        }

        /// <summary>
        /// Количество объектов в коллекции
        /// </summary>
        public int Count
        {
            [DebuggerStepThrough]
            get
            {
                // Sums the per-type list sizes; a type whose objects were all removed keeps an
                // empty list and adds zero.
                int result = 0;
                foreach (var item in _list.Values)
                {
                    result += item.Count;
                }

                return result;
            }
        }

        public bool IsEmpty
        {
            [DebuggerStepThrough]
            get
            {
                // Lists emptied by Remove stay under their type key, so emptiness is judged by
                // content, not by the number of keys.
                foreach (var item in _list.Values)
                {
                    if(item.Count != 0)
                        return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Сводка о выбранных объектах
        /// </summary>
        /// <returns>Сводка о выбранных объектах</returns>
        public SelectedObjectCollectionOverview GetOverview()
        {
            return GetOverview(null);
        }

        /// <summary>
        /// Types with no objects are left out of both lists. A null availableTypes puts every type
        /// into the current-view list; otherwise a type is current only if the collection holds its
        /// index exactly, with no masking as in Split. Each type key occurs once in the cache, so
        /// SortedList.Add meets no duplicate.
        /// </summary>
        public SelectedObjectCollectionOverview GetOverview(ICollection<int> availableTypes)
        {
            var currentViewOverview = new SortedList<int, int>();
            var otherOverview = new SortedList<int, int>();
            foreach (var pair in _list.RawDictionary)
            {
                if (pair.Value.Count != 0)
                {
                    if (availableTypes == null || availableTypes.Contains(pair.Key))
                        currentViewOverview.Add(pair.Key, pair.Value.Count);
                    else
                        otherOverview.Add(pair.Key, pair.Value.Count);
                }
            }

            return new SelectedObjectCollectionOverview(currentViewOverview, otherOverview);
        }

        public void Split(ICollection<int> availableTypes, out SelectedObjectCollection current,
            out SelectedObjectCollection other)
        {
            // Удаляем подтипы из доступных объектов (оставляем только первичные индекса)
            if (availableTypes != null)
            {
                List<int> strongAvailableTypes = new List<int>();
                foreach (var id in availableTypes)
                {
                    // The mask clears every bit outside it, so ids that differ only there collapse
                    // to one entry; for example, 0x4001 and 0x4005 both become 0x4000.
                    int strongTypeIndex = id & 0x7FFFC000;
                    if(!strongAvailableTypes.Contains(strongTypeIndex))
                    {
                        strongAvailableTypes.Add(strongTypeIndex);
                    }
                }
                availableTypes = strongAvailableTypes;
            }

            // Both outputs are filled through Add, so each keeps its own two indexes in step.
            current = new SelectedObjectCollection();
            other = new SelectedObjectCollection();

            foreach (var pair in _list.RawDictionary)
            {
                // Types are matched against the masked ids; a null availableTypes sends everything
                // to current and leaves other empty.
                if (availableTypes == null || availableTypes.Contains(pair.Key))
                {
                    // Both results share the SelectedObject instances with this collection.
                    foreach (var selObj in pair.Value)
                        current.Add(selObj);
                }
                else
                {
                    foreach (var selObj in pair.Value)
                        other.Add(selObj);
                }
            }
        }

        /// <summary>
        /// Добавляет выбранный вручную объект
        /// </summary>
        /// <param name="searchLevels">Путь к объекту</param>
        /// <param name="typeIndex">Тип объекта</param>
        /// <returns>Выбранный объект</returns>
        public SelectedObject AddManual(SearchLevels<string> searchLevels, int typeIndex)
        {
            // Returns null when the path is already selected manually, as Add does.
            return Add(new SelectedObject(searchLevels, SelectTypes.Manually, typeIndex));
        }

        /// <summary>
        /// Добавляет выбранный объект
        /// </summary>
        /// <param name="item">Выбранный объект</param>
        /// <returns>Выбранный объект</returns>
        public SelectedObject Add(SelectedObject item)
        {
            SelectedObject obj;
            // Objects are grouped by the strong type index of the last level of their path.
            List<SelectedObject> strongTypeList = _list.GetValue(item.Levels.LastLevelStrongTypeIndex);
            if (_dict.TryGetValue(item.Levels, out obj))
            {
                // Same path and same select type: nothing changes, and null tells the caller no
                // object was added; the new item's Checked and type index are ignored in that
                // case.
                if (obj.SelectType == item.SelectType) return null;

                // A different select type replaces the stored object in both indexes, so a path
                // appears only once.
                _dict.Remove(item.Levels);
                strongTypeList.Remove(obj);
            }

            _dict.Add(item.Levels, item);
            strongTypeList.Add(item);

            return item;
        }

        /// <summary>
        /// Добавляет список выбранных объектов 
        /// </summary>
        /// <param name="collection">Коллекция добавляемых объектов</param>
        public void AddRange(SelectedObjectCollection collection)
        {
            if (collection == null)
            {
                throw new ArgumentNullException("collection");
            }

            foreach (var pair in collection._list.RawDictionary)
            {
                // A type not yet present gets a new list holding the same object instances; adding
                // them to _dict directly bypasses the duplicate handling of Add.
                if (_list.ContainsKey(pair.Key) == false)
                {
                    _list.Add(pair.Key, new List<SelectedObject>(pair.Value));
                    foreach (var selObj in pair.Value)
                    {
                        _dict.Add(selObj.Levels, selObj);
                    }
                }
                else
                {
                    // For a type already present, each object goes through Add, so duplicates and
                    // select-type replacement follow its rules.
                    foreach (var selObj in pair.Value)
                    {
                        Add(selObj);
                    }
                }
            }
        }

        /// <summary>
        /// Удаляет объект из коллекции
        /// </summary>
        /// <param name="levels">Путь к удаляемому объекту</param>
        /// <returns>Удаленный объект</returns>
        public SelectedObject Remove(SearchLevels<string> levels)
        {
            SelectedObject obj;
            // Returns null when the path is not present; after removal the emptied list of its
            // type is kept.
            if (_dict.TryGetValue(levels, out obj))
            {
                List<SelectedObject> strongTypeList = _list.GetValue(levels.LastLevelStrongTypeIndex);
                _dict.Remove(levels);
                strongTypeList.Remove(obj);
                return obj;
            }

            return null;
        }

        /// <summary>
        /// Проверяет наличие элемента в коллекции
        /// </summary>
        /// <param name="levels">Путь к искомому объекту</param>
        /// <returns>Объект находиться в коллекции</returns>
        public bool Contains(SearchLevels<string> levels)
        {
            return _dict.ContainsKey(levels);
        }

        /// <summary>
        /// Проверяет наличие элемента в коллекции и возвращает значение по ключу
        /// </summary>
        /// <param name="levels">Путь к искомому объекту</param>
        /// <param name="value">Объект выбранный объект</param>
        /// <returns>Объект находиться в коллекции</returns>
        public bool TryGetValue(SearchLevels<string> levels, out SelectedObject value)
        {
            return _dict.TryGetValue(levels, out value);
        }

        /// <summary>
        /// Deep copy through the private copy constructor.
        /// </summary>
        public SelectedObjectCollection Clone()
        {
            return new SelectedObjectCollection(this);
        }

        /// <summary>
        ///     Клонирование коллекции со схемной привязкой
        /// </summary>
        /// <returns>Клонированная коллекция</returns>
        public SelectedObjectCollection ToStrong()
        {
            // Each object is rebuilt with the two-argument constructor, so its type index is taken
            // from the strong-typed path and Checked resets to true; paths that become equal after
            // conversion are handled by Add.
            var result = new SelectedObjectCollection(Count);
            foreach (var item in this)
            {
                result.Add(new SelectedObject(item.Levels.ToStrongTyped(), item.SelectType));
            }

            return result;
        }

        /// <summary>
        /// Пути ко всем выбранным объектам
        /// </summary>
        public IEnumerable<SearchLevels<string>> ToLevels()
        {
            // Lazy iteration over the path index; changing the collection while the sequence is
            // being read makes the dictionary enumerator throw InvalidOperationException.
            foreach (var value in _dict.Values)
            {
                yield return value.Levels;
            }
        }

        public IEnumerable<SearchLevels<string>> ToStrongTypedLevels()
        {
            foreach (var value in _dict.Values)
            {
                // Each path is converted as it is yielded; the stored paths are not replaced.
                yield return value.Levels.ToStrongTyped();
            }
        }

        /// <summary>
        /// Строковое представления всех объектов коллекции
        /// </summary>
        public string DebugOverview
        {
            get
            {
                var sb = new StringBuilder();
                foreach (var item in this)
                {
                    sb.AppendLine(item.ToString());
                }

                return sb.ToString();
            }
        }

        /// <summary>
        /// Очищает коллекцию от всех объектов
        /// </summary>
        public void Clear()
        {
            _dict.Clear();
            _list.Clear();
        }

        /// <summary>
        /// Checked becomes true only for objects the list contains. List.Contains uses
        /// SelectedObject.Equals, which compares path, select type and type index but not Checked.
        /// </summary>
        public void UpdataCheck(List<SelectedObject> list)
        {
            foreach (var pair in _dict)
            {
                pair.Value.Checked = list.Contains(pair.Value);
            }
        }

        public List<SelectedObject> GetList()
        {
            // Returns a new list, so the caller can change it without touching the collection; the
            // objects themselves are shared.
            return _dict.Values.ToList();
        }

        public bool EqualsByItems(SelectedObjectCollection collection, bool checkSelectType)
        {
            // The class does not override Equals, so this is a reference check that short-cuts
            // comparing a collection with itself.
            if (Equals(collection)) return true;
            if (collection == null) return false;
            if (Count != collection.Count) return false;

            foreach (var item in this)
            {
                SelectedObject otherItem;
                // Items are matched by path only; the type index is never compared, and the select
                // type only when checkSelectType is set.
                if (!collection.TryGetValue(item.Levels, out otherItem))
                    return false;
                if (checkSelectType && item.SelectType != otherItem.SelectType)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Replaces the contents with the given objects; the first object for a path wins, and
        /// later ones with the same path are skipped whatever their select type.
        /// </summary>
        internal void Initialize(List<SelectedObject> objects)
        {
            _list.Clear();
            _dict.Clear();

            foreach (var o in objects)
            {
                if (_dict.ContainsKey(o.Levels))
                    continue;

                _list.GetValue(o.Levels.LastLevelStrongTypeIndex).Add(o);
                _dict.Add(o.Levels, o);
            }
        }

        /// <summary>
        /// Replaces the contents with the other collection's groups; the objects are shared, not
        /// cloned.
        /// </summary>
        internal void Initialize(SelectedObjectCollection collection)
        {
            _list.Clear();
            _dict.Clear();

            foreach (var pair in collection._list.RawDictionary)
            {
                _list.GetValue(pair.Key).AddRange(pair.Value);
                foreach (var so in pair.Value)
                {
                    _dict.Add(so.Levels, so);
                }
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        public IEnumerator<SelectedObject> GetEnumerator()
        {
            // Yields objects group by group, each list in its insertion order, so the order can
            // differ from ToLevels, which reads the path index.
            foreach (var pair in _list)
            {
                foreach (var selectedObject in pair)
                {
                    yield return selectedObject;
                }
            }
        }

        /// <summary>
        ///     Форматтер для сериализации объектов
        /// </summary>
        private sealed class Formatter : CompatibilityByteClassFormatter<SelectedObjectCollection>
        {
            /// <summary> Форматтер для <c>List&lt;SelectedObject&gt;</c> </summary>
            private readonly Formatter<List<SelectedObject>> _listFormatter = Formatters.GetFormatter<List<SelectedObject>>();

            /// <inheritdoc cref="CompatibilityByteClassFormatter{T}.ProtectedSerializeTo"/>
            protected override void ProtectedSerializeTo(SelectedObjectCollection value, BinaryWriter writer)
            {
                // Serializes from _dict, which holds the same objects as _list.
                List<SelectedObject> objects = new List<SelectedObject>(value._dict.Values);
                _listFormatter.SerializeTo(objects, writer);
            }

            /// <inheritdoc cref="CompatibilityByteClassFormatter{T}.ProtectedDeserializeFrom"/>
            protected override SelectedObjectCollection ProtectedDeserializeFrom(byte compatibility, BinaryReader reader)
            {
                // Rebuilding through the constructor re-applies Add, which also recreates the
                // per-type grouping from each object's path.
                List<SelectedObject> objects = _listFormatter.DeserializeFrom(reader);
                return new SelectedObjectCollection(objects.Count, objects);
            }

            /// <inheritdoc cref="CompatibilityFormatter.GetCompatibilityVersion"/>
            protected override byte GetCompatibilityVersion(SelectedObjectCollection value)
            {
                // This formatter writes only layout 1, and reading ignores the compatibility byte.
                return 1;
            }
        }
    }
}
