using System;
using System.Diagnostics;
using System.Collections.Generic;

namespace Quest.Schema.Common.Interfaces.Compare
{
	/// <summary>
	/// Аргументы события, извещающие о том, что состав выбранных объектов изправления был изменен
	/// </summary>
	public sealed class SelectedObjectCollectionChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Создает аргументы для извещения о том, что состав выбранных объектов изправления был изменен
		/// </summary>
		/// <param name="initiator">Источник события: пользовательские действия (изменение текущей таблицы)</param>
		/// <param name="objects">Список объектов корректировки</param>
		/// <param name="type">тип оповещения</param>
		public SelectedObjectCollectionChangedEventArgs(string initiator, List<SelectedObject> objects, SelectedObjectControllerChangeType type)
		{
			// No argument is checked; objects is held by reference, so later changes to that list
			// show through Objects.
			m_initiator = initiator;
			m_type = type;
			m_objects = objects;
		}
		/// <summary>
		/// Тип оповещения
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly SelectedObjectControllerChangeType m_type;
		public SelectedObjectControllerChangeType Type
		{
			[DebuggerStepThrough]
			get { return m_type; }
		}
		/// <summary>
		/// Источник события: пользовательские действия (изменение текущей таблицы)
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string m_initiator;
		public string Initiator
		{
			[DebuggerStepThrough]
			get { return m_initiator; }
		}

		/// <summary>
		/// Список объектов корректировки
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly List<SelectedObject> m_objects;
		/// <summary>
		/// Список объектов корректировки
		/// </summary>
		public List<SelectedObject> Objects
		{
			[DebuggerStepThrough]
			get { return m_objects; }
		}
	}
}
