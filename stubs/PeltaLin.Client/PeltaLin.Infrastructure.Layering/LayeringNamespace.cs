// Stand-in for the POS client (PosTouch): the namespace PeltaLin.Infrastructure.Layering, which the parts only import.
namespace PeltaLin.Infrastructure.Layering
{
    internal static class LayeringNamespace
    {
    }
}
