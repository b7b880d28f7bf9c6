// Stand-in for the POS client (PosTouch): the sync filter of the product tables.
namespace PeltaLin.Domain.Objects
{
    public class ProductSyncFilter
    {
    }
}
