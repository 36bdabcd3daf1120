using System;
using System.Diagnostics;
using System.IO;

using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Utils;
using Quest.Shared.Localization;
using Quest.Shared.Serialization;

namespace Quest.Schema.Common.Interfaces.Compare
{
	/// <summary>
	/// Объект попавший в рассмотрение при сравнении
	/// </summary>
	[SerializableFormatter(typeof(Formatter))]
	public sealed class ComparedObject
	{
		/// <summary>
		/// Создает новый объект сравнения
		/// </summary>
		/// <param name="status">Результат сравнения</param>
		/// <param name="typeIndex">Тип объекта</param>
		/// <param name="obj">Путь к объекту</param>
		/// <exception cref="ArgumentNullException">Параметр <paramref name="obj"/> равен <c>NULL</c></exception>
		public ComparedObject(CompareStatuses status, int typeIndex, SearchLevels<string> obj)
		{
			// Fails fast so that a comparison record always carries a path; GetMessage, ToString
			// and the formatter all read Obj without a null check.
			if (obj == null) throw new ArgumentNullException("obj");

			m_status = status;
			m_typeIndex = typeIndex;
			m_obj = obj;
		}

		/// <summary> Результат сравнения объекта </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly CompareStatuses m_status;
		/// <summary> Результат сравнения объекта </summary>
		public CompareStatuses Status
		{
			[DebuggerStepThrough]
			get { return m_status; }
		}

		/// <summary>
		/// Индекс типа объекта
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int m_typeIndex;
		/// <summary>
		/// Индекс типа объекта
		/// </summary>
		public int TypeIndex
		{
			[DebuggerStepThrough]
			get { return m_typeIndex; }
		}

		/// <summary> Путь к объекту сравнения </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly SearchLevels<string> m_obj;
		/// <summary> Путь к объекту сравнения </summary>
		public SearchLevels<string> Obj
		{
			[DebuggerStepThrough]
			get { return m_obj; }
		}

		/// <summary>
		/// Получить описание с указанием типа объекта и результатом сравнения
		/// </summary>
		/// <param name="typeNameLocalizer">Локализатор для типов</param>
		/// <param name="nameResolver">Сборщик имени объекта</param>
		/// <returns>Описание с указанием типа объекта и результатом сравнения</returns>
		public string GetMessage(ILocalizer<int, string> typeNameLocalizer, NameGenerator nameResolver)
		{
			// Both helpers are used without a null check, so a null localizer or name resolver
			// raises NullReferenceException here.
			return string.Format("{0}:{1} {2}", Status, typeNameLocalizer.Localize(TypeIndex), nameResolver.Get(Obj));
		}

		/// <summary>
		/// Выводит в текстовом формате объект сравнения
		/// </summary>
		/// <returns>Строковое представление объекта сравнения</returns>
		public override string ToString()
		{
			return string.Format("{0}:{1}", Status, Obj);
		}

		/// <summary>
		///	Фрматтер для сериализации
		/// </summary>
		private sealed class Formatter : CompatibilityByteClassFormatter<ComparedObject>
		{
			/// <summary> Форматтер для <c>ComparedStatus</c> </summary>
			private readonly Formatter<CompareStatuses> m_statusFormatter = Formatters.GetFormatter<CompareStatuses>();
			/// <summary> Форматтер для <c>SearchLevels&lt;string&gt;</c> </summary>
			private readonly Formatter<SearchLevels<string>> m_searchLevelsFormatter = Formatters.GetFormatter<SearchLevels<string>>();

			/// <inheritdoc cref="CompatibilityByteClassFormatter{T}.ProtectedSerializeTo"/>
			protected override void ProtectedSerializeTo(ComparedObject value, BinaryWriter writer)
			{
				// The field order is type index, status, then path; deserialization reads back in
				// exactly this order, so both sides must change together.
				writer.Write(value.m_typeIndex);
				m_statusFormatter.SerializeTo(value.m_status, writer);
				m_searchLevelsFormatter.SerializeTo(value.m_obj, writer);
			}

			/// <inheritdoc cref="CompatibilityByteClassFormatter{T}.ProtectedDeserializeFrom"/>
			protected override ComparedObject ProtectedDeserializeFrom(byte compatibility, BinaryReader reader)
			{
				// Reads mirror the write order in ProtectedSerializeTo; the compatibility byte is
				// ignored because only version 1 exists.
				int typeIndex = reader.ReadInt32();
				CompareStatuses compareStatus = m_statusFormatter.DeserializeFrom(reader);
				SearchLevels<string> objSearchLevels = m_searchLevelsFormatter.DeserializeFrom(reader);

				return new ComparedObject(compareStatus, typeIndex, objSearchLevels);
			}

			/// <inheritdoc cref="CompatibilityByteClassFormatter{T}.GetCompatibilityVersion"/>
			protected override byte GetCompatibilityVersion(ComparedObject value)
			{
				// Raising this number only helps if ProtectedDeserializeFrom is taught to branch
				// on the compatibility byte for older data.
				return 1;
			}
		}
	}
}
