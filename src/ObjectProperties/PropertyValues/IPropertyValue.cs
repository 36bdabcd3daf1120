using Quest.Shared.Decorators.Values;

namespace Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues
{
	/// <summary>
	/// Value of an object property.
	/// </summary>
	public interface IPropertyValue : IValue
	{
	}

	/// <summary>
	/// Value of an object property of type <typeparamref name="T"/>.
	/// </summary>
	public interface IPropertyValue<T> : IPropertyValue, IValue<T>
	{
	}
}
