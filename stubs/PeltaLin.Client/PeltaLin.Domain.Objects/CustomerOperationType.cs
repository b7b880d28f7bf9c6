// Stand-in for the POS client (PosTouch): what the member selector is opened for.
namespace PeltaLin.Domain.Objects
{
    public enum CustomerOperationType
    {
        结账 = 0
    }
}
