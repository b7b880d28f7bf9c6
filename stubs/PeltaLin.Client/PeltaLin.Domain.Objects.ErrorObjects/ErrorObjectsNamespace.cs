// Stand-in for the POS client (PosTouch): the namespace of its error objects, which the parts name only in using lines.
namespace PeltaLin.Domain.Objects.ErrorObjects
{
    internal static class ErrorObjectsNamespace
    {
    }
}
