using System.Collections.Generic;
using System.Diagnostics;

using Quest.Schema.Common.Interfaces.Tree.Search;

namespace Quest.Schema.Common.Interfaces.Compare
{
    /// <summary>
    /// Сводка о выбранных объектах
    /// </summary>
    public sealed class SelectedObjectCollectionOverview
    {
        /// <summary> Типы и количество объектов текущего отображения </summary>
        private readonly SortedList<int, int> m_currentViewOverview;
        /// <summary> Типы и количество объектов остальных вкладок </summary>
        private readonly SortedList<int, int> m_otherOverview;

        public SelectedObjectCollectionOverview()
        {
            m_currentViewOverview = new SortedList<int, int>();
            m_otherOverview = new SortedList<int, int>();
        }

        public SelectedObjectCollectionOverview(SortedList<int, int> currentViewOverview, SortedList<int, int> otherOverview)
        {
            // The lists are kept by reference rather than copied, so FillOverview clears the
            // caller's lists too.
            m_currentViewOverview = currentViewOverview;
            m_otherOverview = otherOverview;
        }

        /// <summary> Типы и количество объектов текущего отображения </summary>
        public SortedList<int, int> CurrentViewOverview
        {
            [DebuggerStepThrough]
            get { return m_currentViewOverview; }
        }
        /// <summary> Типы и количество объектов остальных вкладок </summary>
        public SortedList<int, int> OtherOverview
        {
            [DebuggerStepThrough]
            get { return m_otherOverview; }
        }

        /// <summary>
        /// Заполняет сводку по выбранным объектам
        /// </summary>
        /// <param name="items">Выбранные объекты</param>
        /// <param name="currentTypeIndexes">Набор идентификаторов текущей вкладки</param>
        public void FillOverview(IEnumerable<SelectedObject> items, ICollection<int> currentTypeIndexes)
        {
            m_currentViewOverview.Clear();
            m_otherOverview.Clear();

            foreach (var item in items)
            {
                // A null currentTypeIndexes throws here, unlike GetOverview, which treats null as
                // every type being current.
                if(currentTypeIndexes.Contains(item.Levels.LastLevelStrongTypeIndex))
                    AddToOverview(m_currentViewOverview, item);
                else
                    AddToOverview(m_otherOverview, item);
            }
        }

        public void AddToCurrent(SearchLevels levels)
        {
            if(!m_currentViewOverview.ContainsKey(levels.LastLevelStrongTypeIndex))
            {
                // The first object of a type starts its count at 1; each later one increments it.
                m_currentViewOverview.Add(levels.LastLevelStrongTypeIndex, 1);
            }
            else
            {
                m_currentViewOverview[levels.LastLevelStrongTypeIndex]++;
            }
        }
        
        public void RemoveToCurrent(SearchLevels levels)
        {
            if(!m_currentViewOverview.ContainsKey(levels.LastLevelStrongTypeIndex))
            {
                throw new System.ApplicationException("Try remove empty overview!");
            }
            else if(--m_currentViewOverview[levels.LastLevelStrongTypeIndex] == 0)
            {
                // The last object of a type removes its count, as overviews hold no zero counts.
                m_currentViewOverview.Remove(levels.LastLevelStrongTypeIndex);
            }
        }

        /// <summary>
        /// Добавить информацию о выбранном объекте в статистику
        /// </summary>
        /// <param name="overview">Статистика</param>
        /// <param name="item">Выбранный объект</param>
        private static void AddToOverview(SortedList<int, int> overview, SelectedObject item)
        {
            if (!overview.ContainsKey(item.Levels.LastLevelStrongTypeIndex))
            {
                overview.Add(item.Levels.LastLevelStrongTypeIndex, 1);
            }
            else
            {
                overview[item.Levels.LastLevelStrongTypeIndex]++;
            }
        }
    }
}
