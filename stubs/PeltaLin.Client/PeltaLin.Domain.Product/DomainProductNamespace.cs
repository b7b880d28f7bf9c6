// Stand-in for the POS client (PosTouch): a namespace of the client that the parts import but take nothing from.
namespace PeltaLin.Domain.Product
{
    internal static class DomainProductNamespace
    {
    }
}
