using System.Diagnostics;

namespace Quest.Shared.Decorators.Values
{
	/// <summary>
	/// Wraps a value as an <see cref="IValue{T}"/>.
	/// </summary>
	public class ValueDecorator<T> : IValue<T>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly T m_value;

		public ValueDecorator(T value)
		{
			m_value = value;
		}

		public T Value
		{
			[DebuggerStepThrough]
			get { return m_value; }
		}

		object IValue.Value
		{
			[DebuggerStepThrough]
			get { return m_value; }
		}
	}
}
