using Quest.Schema.Common.Interfaces.Actions.Records;
using Quest.Shared;

namespace Quest.Schema.Common.Interfaces.Actions.Viewer {
    /// <summary>
    /// Gives the actions of a container as display records and their overviews.
    /// </summary>
    public interface IActionContainerViewer {
        /// <summary>
        /// Viewed container; may be null.
        /// </summary>
        IActionContainer Container { get; }

        ProviderPlatforms Platform { get; }

        /// <summary>
        /// Returns a record for every action of the container, sub-actions included.
        /// </summary>
        ActionRecordCollection GetActions();

        /// <summary>
        /// Returns the overview of the action with the id.
        /// </summary>
        ActionOverviewContent GetOverviewContent(int actionId);
    }
}
