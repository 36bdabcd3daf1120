// Namespace named by the viewer's usings; it holds no types of this library.
namespace Quest.Schema.Common.Interfaces.Core
{
}
