// Namespace named by the source and option usings; it holds no types of this library.
namespace Quest.Shared.Data
{
}
