using System.Diagnostics;
using System.Collections.Generic;

using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;

namespace Quest.Schema.Common.Interfaces.Compare
{
	/// <summary>
	/// Карта сравнения объекта
	/// </summary>
	[DebuggerDisplay("Count:{Count}")]
	public sealed class ObjectCompareMapping : IEnumerable<KeyValuePair<PropertyInfo, IPropertyValue>>
	{
		/// <summary>
		/// Пустой объект сравнения
		/// </summary>
		public static readonly ObjectCompareMapping Empty = new ObjectCompareMapping();

		/// <summary>
		/// Карта выполняемых действий
		/// </summary>
		private readonly Dictionary<PropertyInfo, IPropertyValue> m_rules;
		/// <summary>
		/// Создает карту рассмотрения параметров
		/// </summary>
		public ObjectCompareMapping()
		{
			// Each property may appear at most once; a second Add with the same key throws
			// ArgumentException from the Dictionary.
			m_rules = new Dictionary<PropertyInfo, IPropertyValue>();
		}

		#region properties
		/// <summary>
		/// Возвращает количество элементов в карте
		/// </summary>
		public int Count
		{
			[DebuggerStepThrough]
			get { return m_rules.Count; }
		}
		#endregion

		#region methods
		/// <summary>
		/// Добавляет данные о параметре
		/// </summary>
		/// <param name="property">Описание параметра</param>
		/// <param name="value">Значение параметра</param>
		public void Add(PropertyInfo property, IPropertyValue value)
		{
			// Duplicate properties throw here rather than overwriting, so callers must not add the
			// same rule twice.
			m_rules.Add(property, value);
		}
		#endregion

		/// <summary>
		/// Получить ожидаемое значение параметра
		/// </summary>
		/// <typeparam name="TValue">Тип значения</typeparam>
		/// <param name="property">Целевое свойство</param>
		/// <param name="value">Значение свойства</param>
		/// <returns>
		/// <c>TRUE</c> - Значение получено со списка<br/>
		/// <c>FALSE</c> - Значение свойства отстутсвует в списке
		/// </returns>
		public bool TryGetMappingObject<TValue>(PropertyInfo property, out IPropertyValue<TValue> value)
		{
			// When the key is missing, rawValue is null and the cast below yields null with found
			// false.
			IPropertyValue rawValue;
			bool found = m_rules.TryGetValue(property, out rawValue);
			// The cast is checked at run time; a stored value of another generic type throws
			// InvalidCastException even though the key exists.
			value = (IPropertyValue<TValue>)rawValue;
			return found;
		}

		#region enumerator
		/// <summary>
		/// Возвращает перечислитель
		/// </summary>
		/// <returns>Перечислитель</returns>
		public IEnumerator<KeyValuePair<PropertyInfo, IPropertyValue>> GetEnumerator() { return m_rules.GetEnumerator(); }
		/// <summary>
		/// Возвращает перечислитель
		/// </summary>
		/// <returns>Перечислитель</returns>
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
		#endregion
	}
}
