// Stand-in for the POS client (PosTouch): the making state of an ordered (pre-ordered) product.
namespace PeltaLin.Domain.Objects
{
    public enum ProduceStauts
    {
        UnProduce = 0,
        Producing = 1,
        ProduceFn = 2
    }
}
