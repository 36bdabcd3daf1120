using System;
using System.Diagnostics;

namespace Quest.Schema.Common.Interfaces.Compare
{
	/// <summary>
	/// Контекст сравнения объекта
	/// </summary>
	/// <typeparam name="TObject">Тип объекта</typeparam>
	public class ObjectCompareContext<TObject>
	{
		/// <summary>
		/// Создает контекст сравнения
		/// </summary>
		/// <param name="obj">Объект</param>
		/// <param name="helper">Сервис сравнения</param>
		/// <param name="rules">Карта сравнения</param>
		/// <exception cref="ArgumentNullException">Параметр <paramref name="obj"/>, <paramref name="helper"/> или <paramref name="rules"/> равен <c>NULL</c></exception>
		public ObjectCompareContext(TObject obj, ICompareHelper helper, ObjectCompareMapping rules)
		{
			// For a value-type TObject this check is always false, so only reference types are
			// actually guarded.
			if (obj == null) throw new ArgumentNullException("obj");
			if (helper == null) throw new ArgumentNullException("helper");
			if (rules == null) throw new ArgumentNullException("rules");
			
			// All three members are readonly, so a context is fixed once it is created and can be
			// passed around without being copied.
			m_obj = obj;
			m_helper = helper;
			m_rules = rules;
		}
		/// <summary>
		/// Объект
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly TObject m_obj;
		/// <summary>
		/// Объект
		/// </summary>
		public TObject Obj
		{
			[DebuggerStepThrough]
			get { return m_obj; }
		}
		/// <summary>
		/// Сервис сравнения
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly ICompareHelper m_helper;
		/// <summary>
		/// Сервис сравнения
		/// </summary>
		public ICompareHelper Helper
		{
			[DebuggerStepThrough]
			get { return m_helper; }
		}
		/// <summary>
		/// Карта рассмотрения
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly ObjectCompareMapping m_rules;
		/// <summary>
		/// Карта рассмотрения
		/// </summary>
		public ObjectCompareMapping Rules
		{
			[DebuggerStepThrough]
			get { return m_rules; }
		}
	}
}
