// The project imports these Crystal Reports namespaces with `using` but uses nothing from them;
// a namespace exists for the compiler only when a type is declared in it.
namespace CrystalDecisions.Shared
{
    internal static class NamespaceAnchor { }
}

namespace CrystalDecisions.ReportSource
{
    internal static class NamespaceAnchor { }
}
