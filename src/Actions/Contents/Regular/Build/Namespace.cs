// Contents of platform build actions; the platform modules declare them.
namespace Quest.Schema.Common.Interfaces.Actions.Contents.Regular.Build
{
}
