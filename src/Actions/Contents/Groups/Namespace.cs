// Contents of platform grouping actions; the platform modules declare them.
namespace Quest.Schema.Common.Interfaces.Actions.Contents.Groups
{
}
