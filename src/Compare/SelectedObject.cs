using System;
using System.Diagnostics;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Shared;
using Quest.Shared.Serialization;

namespace Quest.Schema.Common.Interfaces.Compare
{
    /// <summary>
    /// Object selected in UI
    /// </summary>
    [Serializable]
    [SerializableFormatter(typeof(Formatter))]
    public sealed class SelectedObject : ISearchLevelsDecorator<string>, IEquatable<SelectedObject>
    {
        /// <summary>
        ///     Searchable path using the specified level type
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly SearchLevels<string> m_levels;

        #region Properties
        /// <summary>
        ///     Тип выбраного объекта
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly SelectTypes m_selectType;
        public SelectTypes SelectType
        {
            // Fixed at construction; it takes part in equality and hashing, so it must stay
            // readonly.
            [DebuggerStepThrough] get { return m_selectType; }
        }

        /// <summary>
        ///     Searchable path using the specified level type
        /// </summary>
        public SearchLevels<string> Levels
        {
            [DebuggerStepThrough] get { return m_levels; }
        }

        /// <summary>
        ///     Тип объекта
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int m_typeIndex;
        public int TypeIndex
        {
            // Stored on its own rather than read from Levels, so it can differ from the path's
            // last level type.
            [DebuggerStepThrough] get { return m_typeIndex; }
        }

        /// <summary>
        /// True only for objects pulled in through a dependency rather than chosen directly.
        /// </summary>
        public bool ByDepend
        {
            get { return m_selectType == SelectTypes.ByDepend; }
        }

        /// <summary>
        /// Выбран пользователем в окне выделения
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool m_checked;
        /// <summary>
        /// Mutable and left out of Equals and GetHashCode, so toggling it never moves the object
        /// within a hash set.
        /// </summary>
        public bool Checked
        {
            get { return m_checked; }
            set { m_checked = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        ///     Выбранный объект
        /// </summary>
        /// <param name="levels">Путь к объекту в дереве</param>
        public SelectedObject(SearchLevels<string> levels)
            : this(levels, SelectTypes.Manually)
        {
        }

        /// <summary>
        ///     Выбранный объект
        /// </summary>
        /// <param name="levels">Путь к объекту в дереве</param>
        /// <param name="selectType">Тип выбора объекта</param>
        public SelectedObject(SearchLevels<string> levels, SelectTypes selectType)
            : this(levels, selectType, levels.LastLevelTypeIndex, true)
        {
        }

        /// <summary>
        ///     Выбранный объект
        /// </summary>
        /// <param name="levels">Путь к объекту в дереве</param>
        /// <param name="selectType">Тип выбора объекта</param>
        /// <param name="typeIndex">Тип объекта</param>
        /// <param name="isCheck">Выбран пользователем в окне выделения</param>
        public SelectedObject(SearchLevels<string> levels, SelectTypes selectType, int typeIndex, bool isCheck = true)
        {
            // The overloads that chain to this one read levels.LastLevelTypeIndex first, so a null
            // path throws NullReferenceException there before this check runs.
            if (levels == null) throw new ArgumentNullException("levels");

            m_levels = levels;
            m_selectType = selectType;
            m_typeIndex = typeIndex;
            m_checked = isCheck;
        }

        /// <summary>
        ///     Конструктор копирования
        /// </summary>
        private SelectedObject(SelectedObject original)
        {
            // The path is cloned so that the copy does not share the levels instance with the
            // original.
            m_levels = original.m_levels.Clone();
            m_selectType = original.m_selectType;
            m_typeIndex = original.m_typeIndex;
            m_checked = original.m_checked;
        }

        /// <summary>
        ///     Создает клонированный объект
        /// </summary>
        /// <returns>Клонированный объект</returns>
        public SelectedObject Clone()
        {
            return new SelectedObject(this);
        }

        /// <summary>
        ///     Выводит в текстовом формате объект сравнения
        /// </summary>
        /// <returns>Строковое представление объекта сравнения</returns>
        public override string ToString()
        {
            return string.Format("{0} Select type:{1}", Levels, SelectType);
        }

        #endregion

        #region IEquatable

        public override bool Equals(object other)
        {
            return Equals(other as SelectedObject);
        }

        public bool Equals(SelectedObject other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;

            // Checked is ignored on purpose, so two selections that differ only in their check
            // mark compare as equal.
            return Equals(m_levels, other.m_levels) && m_selectType == other.m_selectType && m_typeIndex == other.m_typeIndex;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Uses the same fields as Equals, and unchecked lets the multiply by 397 wrap
                // around instead of throwing.
                int hashCode = (m_levels != null ? m_levels.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (int) m_selectType;
                hashCode = (hashCode*397) ^ m_typeIndex;
                return hashCode;
            }
        }
        #endregion

        #region formatter
        /// <summary>
        /// Форматтер для сериализации объектов
        /// </summary>
        private sealed class Formatter : CompatibilityByteClassFormatter<SelectedObject>
        {
            /// <summary> Форматтер для <c>SearchLevels&lt;String&gt;</c> </summary>
            private readonly Formatter<SearchLevels<string>> m_levelsFormatter = Formatters.GetFormatter<SearchLevels<string>>();
            /// <summary> Форматтер для <c>SelectTypes</c> </summary>
            private readonly Formatter<SelectTypes> m_typeFormatter = Formatters.GetFormatter<SelectTypes>();

            /// <inheritdoc cref="CompatibilityByteClassFormatter{T}.ProtectedSerializeTo"/>
            protected override void ProtectedSerializeTo(SelectedObject value, System.IO.BinaryWriter writer)
            {
                // The write order is levels, select type, type index, then checked; version 2
                // added the trailing boolean.
                m_levelsFormatter.SerializeTo(value.m_levels, writer);
                m_typeFormatter.SerializeTo(value.m_selectType, writer);
                writer.Write(value.m_typeIndex);
                writer.Write(value.m_checked);
            }

            /// <inheritdoc cref="CompatibilityByteClassFormatter{T}.ProtectedDeserializeFrom"/>
            protected override SelectedObject ProtectedDeserializeFrom(byte compatibility, System.IO.BinaryReader reader)
            {
                // Version 1 data has no checked flag, so those objects default to checked; any
                // value other than 2 takes that path.
                if(compatibility == 2)
				{
                    // C# evaluates arguments left to right, which keeps the reads in the same
                    // order as the writes.
                    return new SelectedObject(m_levelsFormatter.DeserializeFrom(reader), m_typeFormatter.DeserializeFrom(reader), reader.ReadInt32(), reader.ReadBoolean());
                }
                else
				{
                    return new SelectedObject(m_levelsFormatter.DeserializeFrom(reader), m_typeFormatter.DeserializeFrom(reader), reader.ReadInt32(), true);
                }
            }

            /// <inheritdoc cref="CompatibilityFormatter.GetCompatibilityVersion"/>
            protected override byte GetCompatibilityVersion(SelectedObject value)
            {
                return 2;
            }
        }
        #endregion
    }
}
