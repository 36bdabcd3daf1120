// Contents of platform interactive actions; the platform modules declare them.
namespace Quest.Schema.Common.Interfaces.Actions.Contents.Interactive
{
}
