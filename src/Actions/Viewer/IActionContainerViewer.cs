namespace Quest.Schema.Common.Interfaces.Actions.Viewer {
    /// <summary>
    /// Viewer of the actions of a container, such as <see cref="ActionContainerViewer"/>.
    /// </summary>
    public interface IActionContainerViewer {
    }
}
