// Stand-in for the POS client (PosTouch): the kind of a pay method.
namespace PeltaLin.Domain.Objects
{
    public enum PayMethodType
    {
        Cash = 0,
        Service = 1,
        Third = 2
    }
}
