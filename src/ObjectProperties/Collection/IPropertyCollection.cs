using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;

namespace Quest.Schema.Common.Interfaces.ObjectProperties.Collection
{
	/// <summary>
	/// Values of the properties of an object, one value per property.
	/// </summary>
	public interface IPropertyCollection : IEnumerable<KeyValuePair<PropertyInfo, IPropertyValue>>
	{
		/// <summary>
		/// Value of the property; setting replaces the value or adds the property.
		/// </summary>
		IPropertyValue this[PropertyInfo property] { get; set; }
	}
}
