using Quest.Schema.Common.Interfaces.Actions.Hierarchy;
using Quest.Schema.Common.Interfaces.Actions.Viewer;
using Quest.Schema.Common.Interfaces.Base;
using Quest.Shared;
using Quest.Shared.Dictionary;
using Quest.Shared.Localization;

namespace Quest.Schema.Common.Interfaces.Actions
{
	/// <summary>
	/// Actions of a platform: their infos, edits, hierarchy and display. A platform module
	/// registers its own through GlobalServices.
	/// </summary>
	public abstract class ActionService : GlobalService
	{
		/// <summary>
		/// Action infos of the platform, by info index.
		/// </summary>
		public abstract IInfoDictionary<short, ActionInfo> Infos { get; }

		/// <summary>
		/// Creates the edit of an action.
		/// </summary>
		public abstract ActionEditFactory EditFactory { get; }

		/// <summary>
		/// Hierarchy descriptors of each action info, by object type index.
		/// </summary>
		public abstract SetSelector<ActionInfo, ISet<int, IHierarchyDescriptor>> HierarchySelector { get; }

		/// <summary>
		/// Record type of an action (see CommonActionRecordTypes).
		/// </summary>
		public abstract ILocalizer<ModelAction, int> ActionTypeLocalizer { get; }

		/// <summary>
		/// Type index of the object of an action.
		/// </summary>
		public abstract ILocalizer<ModelAction, int> ObjectTypeLocalizer { get; }

		/// <summary>
		/// Name of the object of an action.
		/// </summary>
		public abstract ILocalizer<ModelAction, string> ObjectNameLocalizer { get; }

		/// <summary>
		/// Details of an action shown in its overview.
		/// </summary>
		public abstract ActionOverviewContent GetOverviewContent(ModelAction action);
	}
}
