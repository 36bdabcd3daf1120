using Quest.Shared.Decorators.Values;

namespace Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues
{
	/// <summary>
	/// Unchangeable value of an object property.
	/// </summary>
	public sealed class PropertyValue<T> : ValueDecorator<T>, IPropertyValue<T>
	{
		public PropertyValue(T value)
			: base(value)
		{
		}
	}
}
