// Namespace named by the usings of ActionEdit; it holds no types of this library.
namespace Quest.Schema.Common.Interfaces.SuspendedActions
{
}
