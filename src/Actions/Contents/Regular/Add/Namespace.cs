// Contents of platform actions that add to an object; the platform modules declare them.
namespace Quest.Schema.Common.Interfaces.Actions.Contents.Regular.Add
{
}
