/*
 * Byte-backed placement of folders relative to items; FoldersAboveItems is 0, the default.
 */
namespace Quest.Schema.Common.Interfaces.Viewer.Template
{
    public enum FolderPositions : byte
    {
        FoldersAboveItems = 0,
        FoldersUnderItems = 1,
    }
}
