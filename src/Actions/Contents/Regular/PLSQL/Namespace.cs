// Contents of platform procedural code actions; the platform modules declare them.
namespace Quest.Schema.Common.Interfaces.Actions.Contents.Regular.PLSQL
{
}
