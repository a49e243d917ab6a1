// FirewallManager.cs names these namespaces in its using lines, though it uses nothing from them.
namespace ClassFactoryNamespace.Creational
{
}

namespace FireOrExecuteActionInterface
{
}
