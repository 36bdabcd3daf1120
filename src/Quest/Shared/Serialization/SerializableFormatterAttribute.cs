using System;

namespace Quest.Shared.Serialization
{
	/// <summary>
	/// Names the formatter <see cref="Formatters"/> uses for the marked type. The formatter type may
	/// be non-public and may be an open generic, which is closed over the generic arguments of the
	/// marked type.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface, AllowMultiple = false, Inherited = false)]
	public sealed class SerializableFormatterAttribute : Attribute
	{
		readonly Type m_formatterType;

		public SerializableFormatterAttribute(Type formatterType)
		{
			m_formatterType = formatterType;
		}

		public Type FormatterType
		{
			get { return m_formatterType; }
		}
	}
}
