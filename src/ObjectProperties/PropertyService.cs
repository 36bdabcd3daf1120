using Quest.Shared;
using Quest.Shared.Dictionary;

namespace Quest.Schema.Common.Interfaces.ObjectProperties
{
	/// <summary>
	/// Object properties of a platform. A platform module registers its own through
	/// GlobalServices.
	/// </summary>
	public abstract class PropertyService : GlobalService
	{
		/// <summary>
		/// Properties of the platform, by index.
		/// </summary>
		public abstract InfoDictionaryBase<int, PropertyInfo> Properties { get; }
	}
}
