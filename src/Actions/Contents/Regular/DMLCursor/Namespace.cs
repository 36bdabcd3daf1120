// Contents of platform DML cursor actions; the platform modules declare them.
namespace Quest.Schema.Common.Interfaces.Actions.Contents.Regular.DMLCursor
{
}
