// Node contents of the model trees are declared by the platform modules in this namespace.
namespace Quest.Schema.Common.Interfaces.Tree.NodeContent
{
}
