/*
 * Byte-backed sort direction; None is 0, so an unset value carries no direction.
 */
namespace Quest.Schema.Common.Interfaces.Viewer.Template
{
    public enum SortDirections : byte
    {
        None = 0,
        Ascending = 1,
        Descending = 2,
    }
}
