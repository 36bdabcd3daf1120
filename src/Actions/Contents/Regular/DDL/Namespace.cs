// Contents of platform DDL actions; the platform modules declare them.
namespace Quest.Schema.Common.Interfaces.Actions.Contents.Regular.DDL
{
}
