// Namespace named by the snapshot usings; it holds no types of this library.
namespace Quest.Shared.Cloning
{
}
